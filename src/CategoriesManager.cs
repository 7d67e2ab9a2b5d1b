/*
 * Keeps the row of category buttons in step with the level's unlocked items, showing a button only
 * when its category has unlocked entries. Hovering a category moves the indicator to that button's
 * visible slot and fills the subcategory panel with the category's sprites. Button i is matched to
 * category key i in LevelItemsManager_LevelItems' unlocked-items dictionary, so the button list
 * order must follow category numbering.
 */
using System.Collections.Generic;
using UnityEngine;

public class CategoriesManager
{
    private SubCategories_UI subCategories_UI;
    private List<CategoryButton_UI> categoryButtons_UI;
    private CurrentCategoryIndicator_UI currentCategoryIndicator_UI;
    public CategoriesManager(SubCategories_UI subCategories_UI, CurrentCategoryIndicator_UI currentCategoryIndicator_UI, List<CategoryButton_UI> categoryButtons_UI)
    {
        this.subCategories_UI = subCategories_UI;
        this.currentCategoryIndicator_UI = currentCategoryIndicator_UI;
        this.categoryButtons_UI = categoryButtons_UI;
    }
    /// <summary>
    /// A button is shown only when its category key exists and holds at least one entry.
    /// </summary>
    public void UpdateCategoriesIcons()
    {
        for (int i = 0; i < categoryButtons_UI.Count; ++i)
        {
            bool showCategory = HasUnlockedItemsInCategory(i);
            categoryButtons_UI[i].SetShow(showCategory);
        }
    }
    public void SetCategoryButtons(List<CategoryButton_UI> categoryButtons_UI)
    {
        this.categoryButtons_UI = categoryButtons_UI;
    }
    /// <summary>
    /// Called with the hovered button's index. The panel is refreshed only when that category has
    /// unlocked items; otherwise the previous sprites stay.
    /// </summary>
    public void UpdateSubCategoriesIcons(int index)
    {
        MoveIndicator(index);
        if (LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel.ContainsKey(index))
        {
            List<Sprite> newSprites = new List<Sprite>();
            // The count comes from all possible items in the category, not only the unlocked ones,
            // so the button's sprite list needs at least that many entries.
            for (int i = 0; i < LevelItemsManager_LevelItems.Instance.AllPosibleItemsOnThisLevel[index].Count; ++i)
            {

                newSprites.Add(categoryButtons_UI[index].SpritesForThisCategory[i]);

            }
            subCategories_UI.SetSubCategoriesSprites(newSprites);
        }
    }

    /// <summary>
    /// Hidden buttons take no slot in the layout, so the indicator's slot is the index minus the
    /// hidden buttons before it. Example: for index 3 with button 1 hidden, the indicator moves to
    /// slot 2.
    /// </summary>
    private void MoveIndicator(int index)
    {
        //counting disabled buttons
        int indexDiff = 0;
        for (int i = 0; i < index; ++i)
        {
            if (!categoryButtons_UI[i].ButtonImageObject.activeSelf)
            {
                ++indexDiff;
            }
        }
        currentCategoryIndicator_UI.MoveToCategory(index - indexDiff);
    }
    /// <summary>
    /// This checks only that the key exists, so a category with an empty entry is shown here.
    /// Because Renew calls it after UpdateCategoriesIcons, its result is the one that stays.
    /// </summary>
    public void SortAndClearCategories()
    {
        for (int index = 0; index < categoryButtons_UI.Count; ++index)
        {
            CategoryButton_UI cat = categoryButtons_UI[index];
            bool showCategory = LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel.ContainsKey(index);
            cat.SetShow(showCategory);
        }
    }

    bool HasUnlockedItemsInCategory(int index)
    {
        return LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel.ContainsKey(index) &&
               LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel[index].Count > 0;
    }

    /// <summary>
    /// The same test one level deeper, for a single subcategory.
    /// </summary>
    bool HasUnlockedItemsInSubcategory(int index, int subIndex)
    {
        return LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel.ContainsKey(index) &&
               LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel[index].ContainsKey(subIndex) &&
               LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel[index][subIndex].Count > 0;
    }

}
