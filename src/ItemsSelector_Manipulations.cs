/*
 * Entry point for the ways the player gets an item to carry: from the UI, by picking up a placed
 * item, by copying a highlighted one or by cycling within a subcategory; it also deletes the
 * carried one. Init builds the picker, copier and changer helpers from the serialized references,
 * so it must run before any method that uses them.
 */
using UnityEngine;

public class ItemsSelector_Manipulations : MonoBehaviour
{
    #region Fields

    [SerializeField] private CurrentItem_Manipulations currentItem_Manipulations;
    [SerializeField] private Instantiation_Manipulations instantiation_Manipulations;
    [SerializeField] private MouseCast_Camera mouseCast_Camera;

    private ItemPicker itemPicker;
    private ItemCopier itemCopier;
    private ItemChanger itemChanger;

    #endregion

    #region Properties

    public CurrentItem_Manipulations CurrentItem_Manipulations => currentItem_Manipulations;

    #endregion

    #region Init

    public void Init()
    {
        itemPicker = new ItemPicker(currentItem_Manipulations, mouseCast_Camera);
        itemCopier = new ItemCopier(currentItem_Manipulations, instantiation_Manipulations, mouseCast_Camera);
        itemChanger = new ItemChanger(currentItem_Manipulations, instantiation_Manipulations);
    }

    #endregion

    public void NewItemFromUI(Item newItem)
    {
        // An item chosen in the UI is spawned as a new instance with a fresh index and is carried
        // at once.
        currentItem_Manipulations.MovingItem = instantiation_Manipulations.InstantiateNewItem(newItem);
    }

    /// <summary>
    /// Picks up the item from the surface if there is one
    /// </summary>
    public void TryToPickUpItemFromSurface()
    {
        itemPicker.PickUpItemFromSurface();
    }

    public void TryToCopyHighlightedItem()
    {
        itemCopier.CopyHighlightedItem();
    }

    public void ChangeActiveItemInThisSubcategory(float delta)
    {
        // The sign of delta picks the direction: above zero is next, otherwise previous.
        itemChanger.ChangeActiveItem(delta);
    }

    public void DestroyCurrentItem()
    {
       itemChanger.DestroyCurrentItem();
    }
    
}
