/*
 * Holds the level's item catalogue and tracks which items are unlocked and which are still locked.
 * All maps are keyed by category index, then subcategory index, then position. The catalogue and
 * the locked map are assigned from outside before any unlocking. Unlocking an item clears its lock
 * flag and appends it to the unlocked map, creating inner containers as needed. It then removes
 * the item from the locked map and prunes any branch left empty. Awake publishes the instance
 * statically and creates empty save data, which other code can replace later.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelItemsManager_LevelItems : MonoBehaviour
{
    /// <summary>
    /// If several instances exist, the one whose Awake ran last wins.
    /// </summary>
    public static LevelItemsManager_LevelItems Instance;
    private UnlockedItemsData unlockedItemsData;

    public Dictionary<int, Dictionary<int, List<Item>>> AllPosibleItemsOnThisLevel { get => allPosibleItemsOnThisLevel; set => allPosibleItemsOnThisLevel = value; }
    private Dictionary<int, Dictionary<int, List<Item>>> allPosibleItemsOnThisLevel = new Dictionary<int, Dictionary<int, List<Item>>>();

    public Dictionary<int, Dictionary<int, List<Item>>> AllUnlockedItemsOnThisLevel { get => allUnlockedItemsOnThisLevel; set => allUnlockedItemsOnThisLevel = value; }
    private Dictionary<int, Dictionary<int, List<Item>>> allUnlockedItemsOnThisLevel = new Dictionary<int, Dictionary<int, List<Item>>>();

    public Dictionary<int, Dictionary<int, List<Item>>> AllLockedItemsOnThisLevel { get => allLockedItemsOnThisLevel; set => allLockedItemsOnThisLevel = value; }
    /// <summary>
    /// Branches are pruned as items unlock, so a top-level Count of 0 means nothing is left to
    /// unlock.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<Item>>> allLockedItemsOnThisLevel = new Dictionary<int, Dictionary<int, List<Item>>>();

    public UnlockedItemsData UnlockedItemsData { get => unlockedItemsData; set => unlockedItemsData = value; }

    public int Level { get; private set; }

    private void Awake()
    {
        Instance = this;
        UnlockedItemsData = new UnlockedItemsData();
    }

    public void Init(int level)
    {
        Level = level;
    }

    public void UnlockItem(int categoryIndex, int subCategoryIndex, int itemIndexInSubCategory)
    {
        // The lock flag is cleared even when the item turns out to be in the unlocked map already.
        allPosibleItemsOnThisLevel[categoryIndex][subCategoryIndex][itemIndexInSubCategory].ItemLockStatus.IsLocked = false;
        AddToAllUnlockedItemsOnThisLevel(categoryIndex, subCategoryIndex, itemIndexInSubCategory);
    }

    private void AddToAllUnlockedItemsOnThisLevel(int categoryIndex, int subCategoryIndex, int itemIndexInSubCategory)
    {
        if (!allUnlockedItemsOnThisLevel.ContainsKey(categoryIndex))
        {
            allUnlockedItemsOnThisLevel.Add(categoryIndex, new Dictionary<int, List<Item>>());
        }

        if (!allUnlockedItemsOnThisLevel[categoryIndex].ContainsKey(subCategoryIndex))
        {
            allUnlockedItemsOnThisLevel[categoryIndex].Add(subCategoryIndex, new List<Item>());
        }

        // A duplicate unlock stops here, so the locked map is never edited twice for the same
        // item.
        if (allUnlockedItemsOnThisLevel[categoryIndex][subCategoryIndex].Contains(allPosibleItemsOnThisLevel[categoryIndex][subCategoryIndex][itemIndexInSubCategory]))
        {
            Debug.LogWarning("This item is already unlocked!");
            return;
        }

        UnlockAndRemoveFromLockedItems(categoryIndex, subCategoryIndex, itemIndexInSubCategory);
    }

    private void UnlockAndRemoveFromLockedItems(int categoryIndex, int subCategoryIndex, int itemIndexInSubCategory)
    {
        allUnlockedItemsOnThisLevel[categoryIndex][subCategoryIndex].Add(allPosibleItemsOnThisLevel[categoryIndex][subCategoryIndex][itemIndexInSubCategory]);
        Item itemToUnlock = allPosibleItemsOnThisLevel[categoryIndex][subCategoryIndex][itemIndexInSubCategory];

        // Removal is by reference. Pruning the emptied subcategory, and then an emptied category,
        // keeps empty lists out of the map, so a random pick never lands on one.
        allLockedItemsOnThisLevel[categoryIndex][subCategoryIndex].Remove(itemToUnlock);
        if (allLockedItemsOnThisLevel[categoryIndex][subCategoryIndex].Count == 0)
        {
            allLockedItemsOnThisLevel[categoryIndex].Remove(subCategoryIndex);

            if (allLockedItemsOnThisLevel[categoryIndex].Count == 0)
            {
                allLockedItemsOnThisLevel.Remove(categoryIndex);
            }
        }
    }

    /// <summary>
    /// Sums the remaining locked items; for example, two subcategories with 2 and 3 locked items
    /// give 5.
    /// </summary>
    public int GetTotalLockedItemsCount()
    {
        int totalCount = 0;

        foreach (var category in allLockedItemsOnThisLevel.Values)
        {
            foreach (var subCategory in category.Values)
            {
                totalCount += subCategory.Count;
            }
        }

        return totalCount;
    }
}
