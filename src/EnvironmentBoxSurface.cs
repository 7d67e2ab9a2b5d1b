/*
 * Box surface that lifts a held item's cursor point onto the top of the hit collider's bounds at
 * the same x and z, and calls SetBlockStatus(true) for every item type except Carpet.
 */
using UnityEngine;

public class EnvironmentBoxSurface : MonoBehaviour, ISurface
{
    public void OnMouseOverSurface()
    {
    }

    public Vector3? OnMouseOverSurfaceWithActiveItem(Vector3 possiblePoint, Collider currentColliderFromSurfacePartOfTheObject, Item itemToPut)
    {
        Vector3? newPoint = currentColliderFromSurfacePartOfTheObject.bounds.max;
        // For example, point (2, 0.3, 1) on a box whose bounds top out at y 1.2 becomes (2, 1.2,
        // 1).
        newPoint = new Vector3(possiblePoint.x, newPoint.Value.y, possiblePoint.z);
        if(itemToPut.ItemSpecifications.GetItemType() != ItemSpecifications.ItemType.Carpet)
        {
            itemToPut.ItemBlocksManager.SetBlockStatus(true);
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
