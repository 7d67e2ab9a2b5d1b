/*
 * Exposes an item's placement category, set in the Inspector, through GetItemType; Carpet items
 * get their own collision and layer handling.
 */
using UnityEngine;

public class ItemSpecifications : MonoBehaviour
{
    [SerializeField] private ItemType itemType;

    public enum ItemType
    {
        Universal,
        Floor,
        Wall,
        Carpet
    }
    
    public ItemType GetItemType()
    {
        return itemType;
    }
}
