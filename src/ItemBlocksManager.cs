/*
 * Tracks whether an item is blocked, tinting it red through ItemVisualsManager whenever the flag
 * flips. Block changes through SetBlockStatus climb to the root item and then recursively set
 * every descendant. TryToUnblockThisItem clears only this item. Both paths unblock only when the
 * item has no collisions and no direct child has more than one.
 */
using UnityEngine;

public class ItemBlocksManager : MonoBehaviour
{    
    [SerializeField] private ItemCollisionsManager itemCollisionsManager;
    [SerializeField] private ItemRelationshipManager itemRelationshipManager;
    [SerializeField] private ItemVisualsManager itemVisualsManager;
    
    private ItemRelationshipManager ItemRelationshipManager { get => itemRelationshipManager; set => itemRelationshipManager = value; }
    private ItemVisualsManager ItemVisualsManager { get => itemVisualsManager; set => itemVisualsManager = value; }
    
    private bool isBlocked;
    public bool IsBlocked
    {
        get => isBlocked;
        set
        {
            // The visual call happens only on an actual change, so setting the same value again
            // does not re-tint.
            if (isBlocked != value)
            {
                isBlocked = value;
                ItemVisualsManager.MakeThisOneItemRedOrRestore(value);
            }
        }
    }

    public void Init()
    {
        IsBlocked = false;
    }

    /// <summary>
    /// Always works on the root item. Blocking always applies; unblocking is skipped while the root
    /// has a collision or a child of the root has more than one.
    /// </summary>
    public void SetBlockStatus(bool isBlocked)
    {
        ItemBlocksManager rootItemBlocksManager = ItemRelationshipManager.FindRootItemRelationshipManager().Item.ItemBlocksManager;

        // For example, a child whose collision count drops to 0 calls SetBlockStatus(false). If
        // the root still has CollisionCount 1, nothing changes and the whole tree stays red.
        if (isBlocked || (!rootItemBlocksManager.CheckIfChildItemsAreBlocked() && rootItemBlocksManager.itemCollisionsManager.CollisionCount == 0))
        {
            rootItemBlocksManager.BlockTheWholeItemWithChilds(isBlocked);
        }
    }

    private void BlockTheWholeItemWithChilds(bool isBlocked)
    {
        IsBlocked = isBlocked;
        foreach (var child in ItemRelationshipManager.ChildItemRelationshipManagers)
        {
            child.Item.ItemBlocksManager.BlockTheWholeItemWithChilds(isBlocked);
        }
    }
    public void TryToUnblockThisItem()
    {
        if (CheckIfChildItemsAreBlocked() || itemCollisionsManager.CollisionCount > 0)
        {
            return;
        }
        IsBlocked = false;
    }

    private bool CheckIfChildItemsAreBlocked()
    {
        // Only direct children are checked, and a child counts as blocked only above one
        // collision, not above zero.
        foreach (var child in ItemRelationshipManager.ChildItemRelationshipManagers)
        {
            if (child.Item.ItemCollisionsManager.CollisionCount > 1)
            {
                return true;
            }
        }
        return false;
    }
}
