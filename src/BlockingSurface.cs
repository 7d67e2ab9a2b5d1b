/*
 * Surface that calls SetBlockStatus(true) on any item held over it and returns the cursor point
 * unchanged; its other hooks do nothing.
 */
using UnityEngine;

public class BlockingSurface : MonoBehaviour, ISurface
{
    public void OnMouseOverSurface()
    {
    }

    public Vector3? OnMouseOverSurfaceWithActiveItem(Vector3 possiblePoint, Collider currentColliderFromSurfacePartOfTheObject, Item itemToPut)
    {
        itemToPut.ItemBlocksManager.SetBlockStatus(true);
        return possiblePoint;
    }

    public void OnMouseExitSurface()
    {
    }

    public void OnItemPlacedOnThisSurface(Item item)
    {
    }
}
