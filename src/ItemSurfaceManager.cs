/*
 * Lets an item act as a surface for other items. Hovering highlights it, and leaving removes the
 * highlight unless it is blocked. While another item is held over it, the held item is positioned
 * at the pointer's x and z on top of the hovered collider's bounds. The held item is blocked
 * unless its type is Universal. Placing makes the new item a child of this one.
 */
using UnityEngine;

public class ItemSurfaceManager : MonoBehaviour, ISurface
{
    [SerializeField] private Item item;
    public Item Item { get => item; set => item = value; }

    [SerializeField] private ItemRelationshipManager itemRelationshipManager;
    private ItemRelationshipManager ItemRelationshipManager { get => itemRelationshipManager; set => itemRelationshipManager = value; }

    [SerializeField] private ItemVisualsManager itemVisualsManager;
    private ItemVisualsManager ItemVisualsManager { get => itemVisualsManager; set => itemVisualsManager = value; }

    [SerializeField] private ItemBlocksManager itemBlocksManager;
    private ItemBlocksManager ItemBlocksManager { get => itemBlocksManager; set => itemBlocksManager = value; }

    public void Init()
    {

    }

    public void OnMouseOverSurface()
    {
        if (ItemVisualsManager.IsHighlighted) { return; }

        ItemVisualsManager.HighlightOrRestoreAllChosenItems(true);
    }

    public void OnMouseExitSurface()
    {
        if (!ItemVisualsManager.IsHighlighted || ItemBlocksManager.IsBlocked) { return; }

        ItemVisualsManager.HighlightOrRestoreAllChosenItems(false);
    }

    public Vector3? OnMouseOverSurfaceWithActiveItem(Vector3 possiblePoint, Collider currentColliderFromSurfacePartOfTheObject, Item itemToPut)
    {
        // For example, a collider whose bounds reach y 1.2 and a pointer at (3, 0.9, 5) give (3,
        // 1.2, 5); the result is never null.
        Vector3? newPosition = currentColliderFromSurfacePartOfTheObject.bounds.max;
        newPosition = new Vector3(possiblePoint.x, newPosition.Value.y, possiblePoint.z);

        // Non-Universal items block their whole tree here, while Universal items only try to clear
        // their own flag.
        if (itemToPut.ItemSpecifications.GetItemType() != ItemSpecifications.ItemType.Universal)
        {
            itemToPut.ItemBlocksManager.SetBlockStatus(true);
        }
        else
        {
            itemToPut.ItemBlocksManager.TryToUnblockThisItem();
        }

        return newPosition;
    }

    public void OnItemPlacedOnThisSurface(Item newChildItem)
    {
        ItemRelationshipManager.MakeParentAndChildRelationsBetweenThisItemAndNewItem(newChildItem.ItemRelationshipManager);
    }
}
