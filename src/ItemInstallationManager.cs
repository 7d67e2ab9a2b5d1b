/*
 * Tracks whether an item is placed and applies the placed or unplaced side effects to the item and
 * all its descendants. PickUp detaches the item from its parent and marks the tree unplaced.
 * NormalPlace attaches it under the target surface's item, if there is one, and marks the tree
 * placed.
 */
using UnityEngine;

public class ItemInstallationManager : MonoBehaviour
{
    [SerializeField] private Item item;
    public Item Item { get => item; set => item = value; }

    [SerializeField] private ItemRelationshipManager itemRelationshipManager;
    private ItemRelationshipManager ItemRelationshipManager { get => itemRelationshipManager; set => itemRelationshipManager = value; }
    [SerializeField] private ItemVisualsManager itemVisualsManager;
    private ItemVisualsManager ItemVisualsManager { get => itemVisualsManager; set => itemVisualsManager = value; }
    [SerializeField] private ItemIgnoreRaycastManager itemIgnoreRaycastManager;
    private ItemIgnoreRaycastManager ItemIgnoreRaycastManager { get => itemIgnoreRaycastManager; set => itemIgnoreRaycastManager = value; }
    private ItemPlacerVisual ItemPlacerVisual { get; set; }

    private bool isPlaced;
    public bool IsPlaced
    {
        get => isPlaced; 
        set
        {
            // Side effects run only on a real change. Placing scales up the placer visual, clears
            // highlighting and restores the raycast layer; unplacing only returns colliders to
            // Ignore Raycast.
            if (isPlaced != value)
            {
                isPlaced = value;
                if (isPlaced)
                {
                    ItemPlacerVisual.ScaleUp();
                    ItemVisualsManager.HighlightOrRestoreAllChosenItems(false);
                    ItemIgnoreRaycastManager.SetAllCollidersToDefault();
                }
                else
                {
                    ItemIgnoreRaycastManager.SetAllCollidersToIgnoreRaycast();
                }
            }
        }
    }

    public void Init()
    {
        ItemPlacerVisual = gameObject.AddComponent<ItemPlacerVisual>();
    }

    public void PickUp()
    {
        // Only an item with a parent has a link to clear; that call also unparents the Transform.
        if (ItemRelationshipManager.ItemsParent != null)
        {
            ItemRelationshipManager.ClearChildAndParentRelationsForThisChildItem();
        }
        SetIsPlaced(false);
    }

    public void NormalPlace(ISurface newSurface)
    {
        if (newSurface != null)
        {
            // The surface makes this item its child before the tree is marked placed.
            newSurface.OnItemPlacedOnThisSurface(Item);
        }
        SetIsPlaced(true);
    }

    private void SetIsPlaced(bool isPlaced)
    {
        IsPlaced = isPlaced;
        // Children follow the parent's state, so picking up an item with items on it lifts them
        // too.
        foreach (var child in ItemRelationshipManager.ChildItemRelationshipManagers)
        {
            child.Item.ItemInstallationManager.SetIsPlaced(isPlaced);
        }
    }
}
