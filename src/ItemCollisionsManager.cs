/*
 * Counts how many distinct foreign colliders touch any part of an unplaced item and feeds that
 * count into the blocking logic. Part handlers created by ItemPhysicsManager report enter and exit
 * events here. Colliders of the item itself and all events while the item is placed are ignored,
 * and carpet parts are ignored on entry. Each collider is reference-counted, so several parts
 * touching it count once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemCollisionsManager : MonoBehaviour
{
    [SerializeField] private ItemSpecifications itemSpecifications;
    [SerializeField] private ItemBlocksManager itemBlocksManager;
    [SerializeField] private ItemInstallationManager itemInstallationManager;
    [SerializeField] private ItemPhysicsManager itemPhysicsManager;
    public bool IsCarpet { get; private set; }
    /// <summary>
    /// Maps each foreign collider to the number of this item's parts touching it; CollisionCount is
    /// the number of keys.
    /// </summary>
    private Dictionary<Collider, int> OtherObjectsColliders { get; set; } = new Dictionary<Collider, int>();

    private int _collisionCount;
    public int CollisionCount
    {
        get => _collisionCount;
        private set
        {
            _collisionCount = value;
            // Every assignment re-evaluates blocking, even when the count has not changed.
            itemBlocksManager.SetBlockStatus(_collisionCount > 0);
        }
    }

    public void Init()
    {
        if (itemSpecifications.GetItemType() == ItemSpecifications.ItemType.Carpet)
        {
            IsCarpet = true;
        }
        itemPhysicsManager.Init(this, IsCarpet);
    }

    public void OnePartOfTheItemAddsCollision(Collider collider)
    {
        if (itemInstallationManager.IsPlaced || itemPhysicsManager.ItemAndItsChildsColliders.Contains(collider) || IsThatColliderPartOfCarpet(collider))
        {
            return;
        }

        // For example, two parts touching the same wall give the wall a value of 2 and
        // CollisionCount 1; the wall is dropped only after both parts report exit.
        OtherObjectsColliders[collider] = OtherObjectsColliders.ContainsKey(collider) ?
            OtherObjectsColliders[collider] + 1 : 1;
        CollisionCount = OtherObjectsColliders.Count;
    }

    public bool IsThatColliderPartOfCarpet(Collider collider)
    {
        PartColliderHandler partColliderHandler = collider.GetComponent<PartColliderHandler>();

        return partColliderHandler != null && partColliderHandler.IsPartOfCarpet;
    }

    public void OnePartOfTheItemRemovesCollision(Collider collider)
    {
        if (itemInstallationManager.IsPlaced)
        {
            return;
        }

        if (itemPhysicsManager.ItemAndItsChildsColliders.Contains(collider))
        {
            return;
        }

        if (OtherObjectsColliders.ContainsKey(collider))
        {
            OtherObjectsColliders[collider]--;
            if (OtherObjectsColliders[collider] == 0)
            {
                OtherObjectsColliders.Remove(collider);
            }

            CollisionCount = OtherObjectsColliders.Count;
        }
    }
}
