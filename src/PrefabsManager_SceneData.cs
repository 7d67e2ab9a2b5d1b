/*
 * Looks up item prefabs in the current level's item tables, indexed by category, subcategory and
 * position. The tables are taken from Manager_LevelItems when a level starts loading.
 * categoryIndex is shared state: it is set when a category button is hovered and by
 * GetExactItemPrefab, and GetRandomItemFromSubcategory reads it, so a random pick comes from the
 * category set last. AllPosibleItemsOnThisLevel holds every item, while random and next/previous
 * choices come from AllUnlockedItemsOnThisLevel.
 */
using UnityEngine;
using System;

public class PrefabsManager_SceneData : MonoBehaviour
{
    #region Singleton

    public static PrefabsManager_SceneData Instance { get; private set; }

    #endregion Singleton


    private LevelItemsManager_LevelItems levelItemsManager_LevelItems;

    private int categoryIndex;
    private int subCategoryIndex;

    #region Init

    public void Init()
    {
        Instance = this;
        // Hovering a category button updates categoryIndex for later random picks.
        CategoryButton_UI.OnMouseEnter += SetCategoryIndex;

        Manager_LevelItems.OnLevelStartsLoading += SetNewlevelItemsManager_LevelItems_OnNewScene;
    }

    #endregion Init

    private void SetNewlevelItemsManager_LevelItems_OnNewScene()
    {
        levelItemsManager_LevelItems = Manager_LevelItems.Instance.LevelItemsManager_LevelItems;
    }

    private void SetCategoryIndex(int index)
    {
        categoryIndex = index;
    }

    public Item GetRandomItemFromSubcategory(int subCategoryIndex)
    {
        this.subCategoryIndex = subCategoryIndex;

        // The integer overload of Range excludes the count, so this picks a valid position in the
        // unlocked list.
        int randomItemIndex = UnityEngine.Random.Range(0, levelItemsManager_LevelItems.AllUnlockedItemsOnThisLevel[categoryIndex][subCategoryIndex].Count);
        // Maps the chosen unlocked item back to its position in the full list, and the return then
        // reads the same item from there.
        int itemIndex = levelItemsManager_LevelItems.AllPosibleItemsOnThisLevel[categoryIndex][subCategoryIndex].IndexOf(levelItemsManager_LevelItems.AllUnlockedItemsOnThisLevel[categoryIndex][subCategoryIndex][randomItemIndex]);

        return levelItemsManager_LevelItems.AllPosibleItemsOnThisLevel[categoryIndex][subCategoryIndex][itemIndex];
    }

    public Item GetExactItemPrefab(int exactCategoryIndex, int subCategoryIndex, int itemIndexInThisSubCategory)
    {
        categoryIndex = exactCategoryIndex;
        return levelItemsManager_LevelItems.AllPosibleItemsOnThisLevel[exactCategoryIndex][subCategoryIndex][itemIndexInThisSubCategory];
    }

    public Item GetNextOrPreviousItemInThisSubcategory(int categoryIndex, int subCategoryIndex, int itemIndexInThisSubcategory, bool isNext)
    {
        // Получаем текущий список разблокированных предметов
        var unlockedItems = levelItemsManager_LevelItems.AllUnlockedItemsOnThisLevel[categoryIndex][subCategoryIndex];
        // Получаем текущий индекс
        var currentIndex = unlockedItems.IndexOf(levelItemsManager_LevelItems.AllPosibleItemsOnThisLevel[categoryIndex][subCategoryIndex][itemIndexInThisSubcategory]);

        // Вычисляем новый индекс для перехода к следующему/предыдущему предмету
        var newIndex = CalculateNewIndex(currentIndex, unlockedItems.Count, isNext);

        // Возвращаем следующий/предыдущий предмет
        return unlockedItems[newIndex];
    }

    public Item GetFinalItem()
    {
        // The final item is the first item of the first subcategory in the last category.
        return levelItemsManager_LevelItems.AllPosibleItemsOnThisLevel[levelItemsManager_LevelItems.AllPosibleItemsOnThisLevel.Count - 1][0][0];
    }

    private int CalculateNewIndex(int currentIndex, int itemCount, bool isNext)
    {
        if (isNext)
        {
            // Wraps forward: with 5 items, index 4 goes to 0.
            return (currentIndex + 1) % itemCount;
        }
        else
        {
            // Adding itemCount keeps the result non-negative: with 5 items, index 0 goes to 4.
            return (currentIndex - 1 + itemCount) % itemCount;
        }
    }

    public void OnDestroy()
    {
        // Removes the handlers from both static events so a destroyed manager is not called.
        CategoryButton_UI.OnMouseEnter -= SetCategoryIndex;

        Manager_LevelItems.OnLevelStartsLoading -= SetNewlevelItemsManager_LevelItems_OnNewScene;
    }
}
