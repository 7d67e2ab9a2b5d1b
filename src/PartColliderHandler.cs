/*
 * Forwards trigger events from one collider part to its owning item's collision manager. A carpet
 * part forwards an entry only when the other collider has a Wall component. Exits are forwarded
 * unfiltered.
 */
using UnityEngine;

public class PartColliderHandler : MonoBehaviour
{
    public ItemCollisionsManager ParentItemCollisionsManager { get; set; }
    public bool IsPartOfCarpet { get; private set; } = false;

    /// <summary>
    /// Must be called before any trigger fires; otherwise ParentItemCollisionsManager is null when
    /// an event arrives.
    /// </summary>
    public void Initiate(ItemCollisionsManager parentItemCollisionsManager, bool isCarpet = false)
    {
        IsPartOfCarpet = isCarpet;
        ParentItemCollisionsManager = parentItemCollisionsManager;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (IsPartOfCarpet && !IsOtherColliderIsFromWall(other))
        {
            return;
        }
        ParentItemCollisionsManager.OnePartOfTheItemAddsCollision(other);

    }

    private bool IsOtherColliderIsFromWall(Collider other)
    {
        if (other.GetComponent<Wall>())
        {
            return true;
        }
        return false;
    }

    private void OnTriggerExit(Collider other)
    {
        ParentItemCollisionsManager.OnePartOfTheItemRemovesCollision(other);

    }
}
