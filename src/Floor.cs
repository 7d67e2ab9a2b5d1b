/*
 * Floor surface that moves a held item's cursor point to the top of the hit collider's bounds at
 * the same x and z, blocks Wall-type items and asks every other type to unblock.
 */
using UnityEngine;

public class Floor : MonoBehaviour, ISurface
{
    public void OnMouseOverSurface()
    {
    }

    public Vector3? OnMouseOverSurfaceWithActiveItem(Vector3 possiblePoint, Collider currentColliderFromSurfacePartOfTheObject, Item itemToPut)
    {
        Vector3? newPoint = currentColliderFromSurfacePartOfTheObject.bounds.max;
        // Only y changes: with bounds max y 0, (3, 0.02, -1) becomes (3, 0, -1).
        newPoint = new Vector3(possiblePoint.x, newPoint.Value.y, possiblePoint.z);

        if(itemToPut.ItemSpecifications.GetItemType() == ItemSpecifications.ItemType.Wall)
        {
            itemToPut.ItemBlocksManager.SetBlockStatus(true);
        }
        else
        {
            itemToPut.ItemBlocksManager.TryToUnblockThisItem();
        }

        return newPoint.Value;
    }

    public void OnMouseExitSurface()
    {
    }

    public void OnItemPlacedOnThisSurface(Item item)
    {
        
    }
}
