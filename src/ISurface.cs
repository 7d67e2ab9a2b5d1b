using UnityEngine;

/// <summary>
/// Anything the cursor can point at and an item can be placed on.
/// </summary>
public interface ISurface
{
    void OnMouseOverSurface();

    /// <summary>
    /// Returns where the carried item should stand, and may mark it blocked.
    /// </summary>
    Vector3? OnMouseOverSurfaceWithActiveItem(Vector3 possiblePoint, Collider currentColliderFromSurfacePartOfTheObject, Item itemToPut);

    void OnMouseExitSurface();

    void OnItemPlacedOnThisSurface(Item item);
}
