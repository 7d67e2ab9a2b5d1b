/// <summary>
/// Swaps the carried item for the next or previous unlocked item in the same subcategory. A
/// positive delta steps forward and zero or negative steps back, with wrap-around handled by
/// PrefabsManager_SceneData. The old item and its children are destroyed with a delete sound, and a
/// fresh instance then becomes MovingItem. ChangeActiveItem expects an item to be carried when it
/// is called.
/// </summary>
public class ItemChanger
{
    private CurrentItem_Manipulations currentItemManagement;
    private Instantiation_Manipulations itemInstantiationManager;

    public ItemChanger(CurrentItem_Manipulations currentItemManagement, Instantiation_Manipulations itemInstantiationManager)
    {
        this.currentItemManagement = currentItemManagement;
        this.itemInstantiationManager = itemInstantiationManager;
    }

    public void ChangeActiveItem(float delta)
    {
        Item item = PrefabsManager_SceneData.Instance.GetNextOrPreviousItemInThisSubcategory(currentItemManagement.MovingItem.UniversalItemInfoForUI.category,
        currentItemManagement.MovingItem.UniversalItemInfoForUI.subCategory,
        currentItemManagement.MovingItem.UniversalItemInfoForUI.itemIndexInThisSubcategory,
        delta > 0);

        DestroyCurrentItem();
        currentItemManagement.MovingItem = itemInstantiationManager.InstantiateNewItem(item);
    }

    public void DestroyCurrentItem()
    {
        if(currentItemManagement.MovingItem != null)
        {
            itemInstantiationManager.DestroyItemWithChildItems(currentItemManagement.MovingItem);
            SoundManager.Instance.PlaySound((int)SoundEvents.DeleteItem);
            currentItemManagement.MovingItem = null;
        }
    }
}
