/*
 * Unlocks one random locked item. It picks a random category, then a random subcategory within it,
 * then a random item from that locked list. It maps the item back to its catalogue index, unlocks
 * it, saves the unlock for the level, and updates the icon, counter and sound. Init must run
 * before the first unlock so the UI managers are set. Because the category is chosen first, items
 * in sparse categories are more likely to be picked than items in crowded ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NewItemsUnlocker_LevelItems : MonoBehaviour
{
    public static Action OnItemUnlocked;

    private UnlockingIcon_UI unlockingIconManager;
    private UnlockingItemsManager_UI unlockingItemsManager;

    [SerializeField] private LevelItemsManager_LevelItems actualItemsManager;

    public void Init()
    {
        unlockingIconManager = Manager_Game.Instance.Manager_UI.UnlockingIcon_UI;
        unlockingItemsManager = Manager_Game.Instance.Manager_UI.UnlockingItemsManager_UI;
    }

    public void UnlockRandomItem()
    {
        if (actualItemsManager.AllLockedItemsOnThisLevel.Count == 0)
        {
            Debug.LogWarning("There are no locked items on this level");
            return;
        }

        // After pruning, the keys are not contiguous, so a random position is turned into a real
        // key with ElementAt. The integer form of Random.Range excludes its upper bound.
        int categoryIndex = actualItemsManager.AllLockedItemsOnThisLevel.Keys.ElementAt(UnityEngine.Random.Range(0, actualItemsManager.AllLockedItemsOnThisLevel.Count));
        int subCategoryIndex = actualItemsManager.AllLockedItemsOnThisLevel[categoryIndex].Keys.ElementAt(UnityEngine.Random.Range(0, actualItemsManager.AllLockedItemsOnThisLevel[categoryIndex].Count));

        int itemIndexInSubList = UnityEngine.Random.Range(0, actualItemsManager.AllLockedItemsOnThisLevel[categoryIndex][subCategoryIndex].Count);
        Item item = actualItemsManager.AllLockedItemsOnThisLevel[categoryIndex][subCategoryIndex][itemIndexInSubList];
        // The locked list is a shrinking copy, so a position in it differs from the catalogue
        // index that UnlockItem and the save data expect. IndexOf recovers the catalogue index.
        int itemIndexInThisOneSubCategory = actualItemsManager.AllPosibleItemsOnThisLevel[categoryIndex][subCategoryIndex].IndexOf(item);
        actualItemsManager.UnlockItem(categoryIndex, subCategoryIndex, itemIndexInThisOneSubCategory);

        SaveUnlockedItemInSaveSystem(actualItemsManager.Level, categoryIndex, subCategoryIndex, itemIndexInThisOneSubCategory);
        unlockingIconManager.ShowUnlocking(categoryIndex, subCategoryIndex);
        OnItemUnlocked?.Invoke();
        unlockingItemsManager.SetNumberOfLockedItemsAndUpdateInUI(actualItemsManager.GetTotalLockedItemsCount());

        // This check runs after the unlock, so the final unlock on a level plays sound 6 and every
        // earlier one plays sound 4.
        if (actualItemsManager.AllLockedItemsOnThisLevel.Count == 0)
        {
            SoundManager.Instance.PlayOneShotSound(6);
        }
        else
        {
            SoundManager.Instance.PlayOneShotSound(4);
        }
    }

    private void SaveUnlockedItemInSaveSystem(int level, int categoryIndex, int subCategoryIndex, int itemIndexInSubCategory)
    {
        if (!actualItemsManager.UnlockedItemsData.UnlockedItemsByLevelGetter.ContainsKey(level))
        {
            actualItemsManager.UnlockedItemsData.UnlockedItemsByLevelGetter.Add(level, new List<UniversalItemInfoForUI>());
        }

        UniversalItemInfoForUI newItemInfo = new UniversalItemInfoForUI(categoryIndex, subCategoryIndex, itemIndexInSubCategory);

        // UniversalItemInfoForUI compares by value, so the same triple is not recorded twice and
        // the file is not rewritten for it.
        if (actualItemsManager.UnlockedItemsData.UnlockedItemsByLevelGetter[level].Contains(newItemInfo))
        {
            Debug.LogWarning("Item is already unlocked");
            return;
        }

        actualItemsManager.UnlockedItemsData.UnlockedItemsByLevelGetter[level].Add(newItemInfo);

        // Writes the level's full list after each new unlock.
        LoadAndSaveAboutUnlockedItemsFromFiles.SaveUnlockedItemsData(actualItemsManager.UnlockedItemsData, level);
    }
}
