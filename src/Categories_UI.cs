/*
 * Owns the category button list and the CategoriesManager that acts on it. Init must be called
 * before anything works. It wires button hover to the subcategory refresh and rebuilds the buttons
 * when the level is ready and on every unlock.
 */
using System.Collections.Generic;
using UnityEngine;

public class Categories_UI : MonoBehaviour
{
    [SerializeField] private CurrentCategoryIndicator_UI currentCategoryIndicator_UI;
    [SerializeField] private SubCategories_UI subCategories_UI;
    private CategoriesManager categoriesManager;
    List<CategoryButton_UI> categoryButtons_UI = new List<CategoryButton_UI>();
    private bool isInitialized = false;

    public void Init()
    {
        // The manager receives this same list object, so clearing and refilling the list in place
        // also changes what the manager sees.
        categoriesManager = new CategoriesManager(subCategories_UI, currentCategoryIndicator_UI, categoryButtons_UI);

        CategoryButton_UI.OnMouseEnter += categoriesManager.UpdateSubCategoriesIcons;
        Manager_LevelItems.OnLevelReady += Renew;
        NewItemsUnlocker_LevelItems.OnItemUnlocked += Renew;
        isInitialized = true;
    }

    void Renew()
    {
        CreateCategoriesButtons_UI();
        categoriesManager.SetCategoryButtons(categoryButtons_UI);
        categoriesManager.UpdateCategoriesIcons();
        categoriesManager.SortAndClearCategories();
    }
    /// <summary>
    /// Every direct child is expected to carry a CategoryButton_UI, and child order sets the
    /// category index.
    /// </summary>
    void CreateCategoriesButtons_UI()
    {
        categoryButtons_UI.Clear();
        foreach (Transform category in transform)
        {
            categoryButtons_UI.Add(category.GetComponent<CategoryButton_UI>());
        }
    }
    void PrepareToTheNewLevel()
    {

    }

    private void OnDestroy()
    {
        // Without Init the manager is null and nothing was subscribed, so unsubscribing is
        // skipped.
        if (isInitialized)
        {
            CategoryButton_UI.OnMouseEnter -= categoriesManager.UpdateSubCategoriesIcons;
            Manager_LevelItems.OnLevelReady -= Renew;
            NewItemsUnlocker_LevelItems.OnItemUnlocked -= Renew;
        }
    }
}
