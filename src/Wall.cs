/*
 * Wall surface that asks Wall-type items to unblock while they are held over it, blocks every
 * other type and leaves the cursor point as hit. RotateItemToFaceWall turns a placed item
 * according to the wall's shape: round walls use the wall's pivot, and regular walls use a raycast
 * normal.
 */
using UnityEngine;

public class Wall : MonoBehaviour, ISurface
{
    [SerializeField] private WallType wallType;

    private Collider wallCollider;

    public enum WallType
    {
        Regular,
        Round
    }

    private void Awake()
    {
        wallCollider = GetComponent<Collider>();
    }

    public void OnMouseOverSurface()
    {
    }

    public Vector3? OnMouseOverSurfaceWithActiveItem(Vector3 possiblePoint, Collider currentColliderFromSurfacePartOfTheObject, Item itemToPut)
    {
        if(itemToPut.ItemSpecifications.GetItemType() != ItemSpecifications.ItemType.Wall)
        {
            itemToPut.ItemBlocksManager.SetBlockStatus(true);
        }
        else
        {
            itemToPut.ItemBlocksManager.TryToUnblockThisItem();
        }
        return possiblePoint;
    }

    public void RotateItemToFaceWall(Item item)
    {
        if (wallType == WallType.Round)
        {
            RotateItemToFaceRoundWall(item);
        }
        else
        {
            RotateItemToFaceRegularWall(item);
        }
    }

    private void RotateItemToFaceRoundWall(Item item)
    {
        // The item faces horizontally away from the wall's pivot; with the pivot at the origin and
        // the item at (0, 1, 4), forward becomes +z.
        Vector3 directionToCenter = transform.position - item.transform.position;
        directionToCenter.y = 0;

        item.transform.rotation = Quaternion.LookRotation(-directionToCenter);
    }

    private void RotateItemToFaceRegularWall(Item item)
    {
        // The ray starts 0.01 units behind the item along the wall's forward and aims at the
        // collider's bounds centre; the negated, flattened hit normal becomes the item's forward.
        Vector3 directionToCenter = wallCollider.bounds.center - (item.transform.position - transform.forward * 0.01f);

        if (Physics.Raycast(new Ray(item.transform.position - transform.forward * 0.01f, directionToCenter), out RaycastHit hit))
        {
            Vector3 normal = -hit.normal;
            normal.y = 0;

            // A vertical normal flattens to zero and gives no direction, so the rotation is left
            // as it was.
            if (normal != Vector3.zero)
            {
                item.transform.rotation = Quaternion.LookRotation(normal);
            }
        }
        else
        {
            Debug.Log("Raycast не попадает никуда");
        }
    }

    public void OnMouseExitSurface()
    {
    }

    public void OnItemPlacedOnThisSurface(Item item)
    {
    }
}
