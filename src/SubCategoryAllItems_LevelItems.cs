/*
 * Scene-side data for one subcategory: its items in catalogue order, and the positions of those
 * that start unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubCategoryAllItems_LevelItems : MonoBehaviour
{
    [SerializeField] private List<Item> items;
    [SerializeField] private List<int> initiallyAvailableItems;
    public List<int> InitiallyAvailableItems => initiallyAvailableItems;

    public List<Item> Items => items;
}
