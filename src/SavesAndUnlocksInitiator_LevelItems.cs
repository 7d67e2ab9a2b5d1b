/*
 * Applies a level's unlocks when it loads. It reads the saved file and hands the data to the level
 * items manager. It then unlocks each subcategory's initially available items and the saved ones,
 * asks the scene data to reload installed items, and sets the locked-item counter in the UI. It
 * walks its own children by sibling index, and those indices must line up with the catalogue's.
 * The catalogue and the locked map must already be set when Init runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SavesAndUnlocksInitiator_LevelItems : MonoBehaviour
{
    [SerializeField] private LevelItemsManager_LevelItems levelItemsManager_LevelItems;

    private SaveAndLoadManager_SceneData saveAndLoadManager_SceneData;
    private UnlockingItemsManager_UI unlockingItemsManager_UI;
    private UnlockedItemsData unlockedItemsData;
    private int level;

    public void Init(int level)
    {
        this.level = level;
        saveAndLoadManager_SceneData = Manager_Game.Instance.Manager_SceneData.SaveAndLoadManager_SceneData;
        unlockingItemsManager_UI = Manager_Game.Instance.Manager_UI.UnlockingItemsManager_UI;

        // The data is loaded before any unlocking so that AddUnlockedItems can read it.
        unlockedItemsData = LoadAndSaveAboutUnlockedItemsFromFiles.LoadUnlockedItemsData(level);
        levelItemsManager_LevelItems.UnlockedItemsData = unlockedItemsData;

        InitializeAllowedItems();
        LoadPreviousInstalledItems();
        // The count includes both initial and saved unlocks, because it runs after both are
        // applied.
        UpdateHowManyLockedItemsLeft();
    }

    private void UpdateHowManyLockedItemsLeft()
    {
        int lockedItemsCount = levelItemsManager_LevelItems.GetTotalLockedItemsCount();

        unlockingItemsManager_UI.JustSetNumberOfLockedItems(lockedItemsCount);
    }

    /// <summary>
    /// The loop stops one child short of the end, so the last child's initial and saved unlocks are
    /// not applied here. The catalogue likewise leaves its final category out of the locked map.
    /// </summary>
    private void InitializeAllowedItems()
    {
        // Take all child objects from this object and search for all child objects in each one to find components with a certain script
        for (int i = 0; i < transform.childCount - 1; i++)
        {
            Transform category = transform.GetChild(i);
            GetSubCategories(category, i);
        }
    }

    private Dictionary<int, List<Item>> GetSubCategories(Transform category, int categoryIndex)
    {
        Dictionary<int, List<Item>> subCategories = new Dictionary<int, List<Item>>();

        for (int i = 0; i < category.childCount; i++)
        {
            SubCategoryAllItems_LevelItems subCategory = category.GetChild(i).GetComponent<SubCategoryAllItems_LevelItems>();
            List<Item> items = GetItems(subCategory, categoryIndex, i);
            subCategories.Add(i, items);
        }

        return subCategories;
    }

    private List<Item> GetItems(SubCategoryAllItems_LevelItems subCategory, int categoryIndex, int subCategoryIndex)
    {
        List<Item> initiallyAvailableItemsList = new List<Item>();

        foreach (var itemIndex in subCategory.InitiallyAvailableItems)
        {
            // The index refers to the catalogue subcategory list; a value outside it throws here.
            levelItemsManager_LevelItems.UnlockItem(categoryIndex, subCategoryIndex, itemIndex);
            initiallyAvailableItemsList.Add(levelItemsManager_LevelItems.AllPosibleItemsOnThisLevel[categoryIndex][subCategoryIndex][itemIndex]);
        }
        AddUnlockedItems(initiallyAvailableItemsList, subCategory, categoryIndex, subCategoryIndex);

        return initiallyAvailableItemsList;
    }

    private void AddUnlockedItems(List<Item> items, SubCategoryAllItems_LevelItems subCategory, int categoryIndex, int subCategoryIndex)
    {
        List<UniversalItemInfoForUI> loadedUnlockedItems;
        // Saved entries for this subcategory are applied after the initial ones. An entry that
        // repeats an initial item only logs a warning in the level items manager.
        if (unlockedItemsData.UnlockedItemsByLevelGetter.TryGetValue(level, out loadedUnlockedItems))
        {
            var relevantItems = loadedUnlockedItems.Where(itemInfo => itemInfo.category == categoryIndex && itemInfo.subCategory == subCategoryIndex);

            foreach (var itemInfo in relevantItems)
            {
                levelItemsManager_LevelItems.UnlockItem(categoryIndex, subCategoryIndex, itemInfo.itemIndexInThisSubcategory);
            }
        }
    }

    private void LoadPreviousInstalledItems()
    {
        // Runs only after every unlock has been applied.
        saveAndLoadManager_SceneData.LoadInstalledItems();
    }
}
