/*
 * Keeps the parent and child links between items, mirroring them in the Transform hierarchy.
 * Setting ItemsParent also sets ItemsParentsIndex to the parent's scene index or NO_PARENT.
 * ItemsParentsIndex can also be set directly without a parent link.
 * FindRootItemRelationshipManager follows parent links up to the top item.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemRelationshipManager : MonoBehaviour
{
    [SerializeField] private Item item;
    public Item Item {  get => item; set => item = value; }

    public List<ItemRelationshipManager> ChildItemRelationshipManagers { get; set; } = new List<ItemRelationshipManager>();
    private ItemRelationshipManager itemsParent;
    public ItemRelationshipManager ItemsParent
    {
        get => itemsParent;
        set 
        {
            itemsParent = value;
            // The index is copied at assignment; a later change to the parent's
            // ItemIndexOnCurrentScene does not update it.
            ItemsParentsIndex = (itemsParent == null) ? NO_PARENT : itemsParent.ItemIndexOnCurrentScene;
        }
    }
    private int itemsParentsIndex = NO_PARENT;
    public int ItemsParentsIndex 
    {
        get => itemsParentsIndex; 
        set 
        {
            if(itemsParentsIndex != value)
            {
                itemsParentsIndex = value;
            }
        }
    }

    private int _itemIndexOnCurrentScene;
    public const int NO_PARENT = -1;

    public int ItemIndexOnCurrentScene
    {
        get => _itemIndexOnCurrentScene;
        set
        {
            _itemIndexOnCurrentScene = value;
        }
    }

    public void Init()
    {

    }

    public void MakeParentAndChildRelationsBetweenThisItemAndNewItem(ItemRelationshipManager childItemRelationshipManager)
    {
        // Reparents the child's Transform under this item, so it moves and rotates with it, then
        // records the link on both sides.
        childItemRelationshipManager.transform.SetParent(transform);
        childItemRelationshipManager.ItemsParent = this;
        ChildItemRelationshipManagers.Add(childItemRelationshipManager);
    }

    public void ClearChildAndParentRelationsForThisChildItem()
    {
        // Requires a parent, so PickUp checks ItemsParent first. The parent's child entry is
        // removed before the link is cleared, then the Transform returns to the scene root.
        ItemsParent.RemoveChildFromThisItem(this);
        ItemsParent = null;
        transform.SetParent(null);
    }

    private void RemoveChildFromThisItem(ItemRelationshipManager child)
    {
        ChildItemRelationshipManagers.Remove(child);
    }

    public ItemRelationshipManager FindRootItemRelationshipManager()
    {
        ItemRelationshipManager checkingItemRelationshipManager = this;
        while (checkingItemRelationshipManager.ItemsParent != null)
        {
            checkingItemRelationshipManager = checkingItemRelationshipManager.ItemsParent;
        }
        return checkingItemRelationshipManager;
    }
}
