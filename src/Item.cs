/*
 * Hub component for a placeable item. It holds references to the item's per-concern managers and
 * calls each one's Init in Awake. An item gets its UI identity in one of two ways.
 * InitiateUIinfoForPossibleItem builds a new catalogue entry and locks it. Init copies a saved
 * ActiveItemInfo and pushes its scene and parent indices into the relationship manager.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    [SerializeField] private ItemCollisionsManager itemCollisionsManager;
    public ItemCollisionsManager ItemCollisionsManager { get => itemCollisionsManager; set => itemCollisionsManager = value; }
    
    [SerializeField] private ItemRelationshipManager itemRelationshipManager;
    public ItemRelationshipManager ItemRelationshipManager { get => itemRelationshipManager; set => itemRelationshipManager = value; }

    [SerializeField] private ItemBlocksManager itemBlocksManager;
    public ItemBlocksManager ItemBlocksManager { get => itemBlocksManager; set => itemBlocksManager = value; }

    [SerializeField] private ItemMovementManager itemMovementManager;
    public ItemMovementManager ItemMovementManager { get => itemMovementManager; set => itemMovementManager = value; }

    [SerializeField] private ItemSurfaceManager itemSurfaceManager;
    public ItemSurfaceManager ItemSurfaceManager { get => itemSurfaceManager; set => itemSurfaceManager = value; }

    [SerializeField] private ItemVisualsManager itemVisualsManager;
    public ItemVisualsManager ItemVisualsManager { get => itemVisualsManager; set => itemVisualsManager = value; }

    [SerializeField] private ItemIgnoreRaycastManager itemIgnoreRaycastManager;
    public ItemIgnoreRaycastManager ItemIgnoreRaycastManager { get => itemIgnoreRaycastManager; set => itemIgnoreRaycastManager = value; }

    [SerializeField] private ItemInstallationManager itemInstallationManager;
    public ItemInstallationManager ItemInstallationManager { get => itemInstallationManager; set => itemInstallationManager = value; }

    [SerializeField] private ItemSpecifications itemSpecifications;
    public ItemSpecifications ItemSpecifications { get => itemSpecifications; set => itemSpecifications = value; }

    [SerializeField] bool finalItem;
    public bool FinalItem { get => finalItem; set => finalItem = value; }

    /// <summary>
    /// Within this class only Init assigns it, so items prepared through
    /// InitiateUIinfoForPossibleItem leave it unset here.
    /// </summary>
    public ActiveItemInfo ActiveItemInfo {  get; set; }
    public UniversalItemInfoForUI UniversalItemInfoForUI { get; set; }
    public ItemLockStatus ItemLockStatus { get; set; }

    private void Awake()
    {
        ItemVisualsManager.Init();
        ItemBlocksManager.Init();
        ItemCollisionsManager.Init();
        ItemRelationshipManager.Init();
        ItemMovementManager.Init();
        ItemSurfaceManager.Init();
        ItemIgnoreRaycastManager.Init();
        // ItemInstallationManager.Init adds the ItemPlacerVisual that its IsPlaced setter needs,
        // so placing the item works only after this Awake has run.
        ItemInstallationManager.Init();
    }

    public void InitiateUIinfoForPossibleItem(int categoryIndex, int subCategoryIndex, int itemIndexInSubCategory)
    {
        // Builds a fresh UI entry from the three catalogue indices, and the item always starts
        // locked.
        UniversalItemInfoForUI = new UniversalItemInfoForUI(categoryIndex, subCategoryIndex, itemIndexInSubCategory);
        ItemLockStatus = new ItemLockStatus();
        ItemLockStatus.LockItem();
    }

    public void Init(ActiveItemInfo activeItemInfo)
    {
        ActiveItemInfo = activeItemInfo;
        UniversalItemInfoForUI = activeItemInfo.preSummonItemInfo;
        // The parent index is set directly, so ItemsParentsIndex holds the saved value while
        // ItemsParent itself stays unlinked.
        ItemRelationshipManager.ItemIndexOnCurrentScene = activeItemInfo.itemIndexOnCurrentScene;
        ItemRelationshipManager.ItemsParentsIndex = activeItemInfo.parentIndex;
    }
}
