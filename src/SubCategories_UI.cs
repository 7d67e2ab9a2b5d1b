/*
 * Collects the subcategory buttons among this object's direct children, in child order, and
 * switches them when a category is hovered. For a hovered category that has unlocked items, it
 * hides every button and then shows those whose index is a key in that category's unlocked-items
 * map. A pointer exit fades them all out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SubCategories_UI : MonoBehaviour
{
    private List<SubCategoryButton_UI> subCategories = new();
    public void Init()
    {
        foreach (Transform child in transform)
        {
            // Children without the component are skipped, so list positions can differ from
            // sibling indices.
            SubCategoryButton_UI subCategoryButton = child.GetComponent<SubCategoryButton_UI>();
            if (subCategoryButton != null)
            {
                subCategories.Add(subCategoryButton);
            }
        }

        CategoryButton_UI.OnMouseEnter += ShowSubCategories;
        NewItemsIcons_UI.OnMouseExit += HideSubCategories;
    }

    private void ShowSubCategories(int index)
    {
        // A category with no entry leaves the buttons as they were.
        if (LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel.ContainsKey(index))
        {
            foreach (var subCategory in subCategories)
            {
                subCategory.ResetButton(shouldBeHiden: true);
            }

            for (int i = 0; i < LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel[index].Count; i++)
            {
                int indexSubCategory = LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel[index].Keys.ElementAt(i);
                // Keys are used as list positions: key 3 shows the fourth collected button, and a
                // key at or past the button count throws.
                subCategories[indexSubCategory].ResetButton(shouldBeHiden: false);
            }
        }
    }

    public void SetSubCategoriesSprites(List<Sprite> sprites)
    {
        // Sprites are assigned from index 0 onward; buttons beyond the sprite count keep their old
        // sprite.
        for (int i = 0; i < sprites.Count; i++)
        {
            subCategories[i].UpdateImageForChosenCategory(sprites[i]);
        }
    }

    private void HideSubCategories()
    {
        foreach (var subCategory in subCategories)
        {
            subCategory.SmoothlyDissapear();
        }
    }

    private void OnDestroy()
    {
        CategoryButton_UI.OnMouseEnter -= ShowSubCategories;
        NewItemsIcons_UI.OnMouseExit -= HideSubCategories;
    }
}
