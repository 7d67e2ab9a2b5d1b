/// <summary>
/// Starts carrying a new copy of the item under the mouse. It acts only when nothing is carried and
/// the current surface is an ItemSurfaceManager. The prefab is looked up by the highlighted item's
/// category, subcategory and index. A new instance of it, with its own scene index and no parent,
/// becomes MovingItem, which triggers the pick-up sound. The highlighted item itself stays where it
/// is.
/// </summary>
public class ItemCopier
{
    private CurrentItem_Manipulations currentItemManagement;
    private Instantiation_Manipulations itemInstantiationManager;
    private MouseCast_Camera mouseCastManager;

    public ItemCopier(CurrentItem_Manipulations currentItemManagement, Instantiation_Manipulations itemInstantiationManager, MouseCast_Camera mouseCastManager)
    {
        this.currentItemManagement = currentItemManagement;
        this.itemInstantiationManager = itemInstantiationManager;
        this.mouseCastManager = mouseCastManager;
    }

    public void CopyHighlightedItem()
    {
        if (HasHighlightedItem())
        {
            Item item = GetHighlightedItem();
            Item itemToInstantiate = PrefabsManager_SceneData.Instance.GetExactItemPrefab(item.UniversalItemInfoForUI.category, item.UniversalItemInfoForUI.subCategory, item.UniversalItemInfoForUI.itemIndexInThisSubcategory);
            currentItemManagement.MovingItem = itemInstantiationManager.InstantiateNewItem(itemToInstantiate);
            
        }
    }

    private bool HasHighlightedItem()
    {
        return mouseCastManager.CurrentSurface != null && currentItemManagement.MovingItem == null && mouseCastManager.CurrentSurface is ItemSurfaceManager;
    }

    private Item GetHighlightedItem()
    {
        var itemSurface = mouseCastManager.CurrentSurface as ItemSurfaceManager;
        return itemSurface.Item;
    }
}
