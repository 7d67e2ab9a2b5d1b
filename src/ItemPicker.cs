/// <summary>
/// Lifts an already placed item so it can be moved again. When nothing is carried and the mouse is
/// over an ItemSurfaceManager, that surface's item becomes MovingItem and its installation
/// manager's PickUp is called. Unlike copying, no new instance or scene index is created.
/// </summary>
public class ItemPicker
{
    private CurrentItem_Manipulations currentItemManagement;
    private MouseCast_Camera mouseCastManager;

    public ItemPicker(CurrentItem_Manipulations currentItemManagement, MouseCast_Camera mouseCastManager)
    {
        this.currentItemManagement = currentItemManagement;
        this.mouseCastManager = mouseCastManager;
    }

    public void PickUpItemFromSurface()
    {
        if (HasHighlightedItem())
        {
            ItemSurfaceManager surface = mouseCastManager.CurrentSurface as ItemSurfaceManager;
            currentItemManagement.MovingItem = surface.Item;
            currentItemManagement.MovingItem.ItemInstallationManager.PickUp();
            
        }
    }

    private bool HasHighlightedItem()
    {
        return mouseCastManager.CurrentSurface != null && currentItemManagement.MovingItem == null && mouseCastManager.CurrentSurface is ItemSurfaceManager;
    }
}
