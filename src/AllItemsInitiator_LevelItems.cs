/*
 * Builds the level's item catalogue from the scene hierarchy. Each child of this object is a
 * category, and each grandchild carries a SubCategoryAllItems_LevelItems; both levels are keyed by
 * their sibling index. Init runs three steps in order: collect the catalogue, give each Item its
 * category, subcategory and position, then hand the catalogue and a locked-items copy to the level
 * items manager. Saved unlocks and UnlockItem use these child-order indices, so reordering
 * children in the scene changes which item a saved index points at.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AllItemsInitiator_LevelItems : MonoBehaviour
{
    [SerializeField] private LevelItemsManager_LevelItems levelItemsManager_LevelItems;
    /// <summary>
    /// The outer key is the category sibling index and the inner key is the subcategory sibling
    /// index. Each list keeps the order of that subcategory's Items list.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<Item>>> allPosibleItemsOnThisLevel = new Dictionary<int, Dictionary<int, List<Item>>>();

    public void Init()
    {
        FindAllPosibleItemsOnThisLevel();
        InitiateAllInitialItemsInfoInUI();
        InitiateBasicDictionariesWithoutFinalItem();
    }

    private void FindAllPosibleItemsOnThisLevel()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform category = transform.GetChild(i);
            Dictionary<int, List<Item>> subCategories = GetAllSubCategories(category);
            // Dictionary.Add throws on a repeated key, so collecting twice on the same instance
            // throws.
            allPosibleItemsOnThisLevel.Add(i, subCategories);
        }
    }

    private Dictionary<int, List<Item>> GetAllSubCategories(Transform category)
    {
        Dictionary<int, List<Item>> subCategories = new Dictionary<int, List<Item>>();

        for (int i = 0; i < category.childCount; i++)
        {
            SubCategoryAllItems_LevelItems subCategory = category.GetChild(i).GetComponent<SubCategoryAllItems_LevelItems>();
            List<Item> items = GetAllItems(subCategory);
            subCategories.Add(i, items);
        }

        return subCategories;
    }

    private List<Item> GetAllItems(SubCategoryAllItems_LevelItems subCategory)
    {
        List<Item> itemsList = new List<Item>();

        foreach (Item item in subCategory.Items)
        {
            itemsList.Add(item);
        }

        return itemsList;
    }

    private void InitiateAllInitialItemsInfoInUI()
    {
        // Loops by index rather than by key, which relies on the keys being 0..Count-1 as built
        // above.
        for (int category = 0; category < allPosibleItemsOnThisLevel.Count; category++)
        {
            for (int subCategory = 0; subCategory < allPosibleItemsOnThisLevel[category].Count; subCategory++)
            {
                InitiateItemInfoInUI(allPosibleItemsOnThisLevel[category][subCategory], category, subCategory);
            }
        }
    }

    private void InitiateItemInfoInUI(List<Item> items, int categoryIndex, int subCategoryIndex)
    {
        int itemIndexInSub = 0;

        foreach (var item in items)
        {
            // The position in the list is the item index that saves and UnlockItem use later.
            item.InitiateUIinfoForPossibleItem(categoryIndex, subCategoryIndex, itemIndexInSub);
            itemIndexInSub++;
        }
    }

    public void InitiateBasicDictionariesWithoutFinalItem()
    {
        levelItemsManager_LevelItems.AllPosibleItemsOnThisLevel = allPosibleItemsOnThisLevel;

        // The locked map leaves out whichever category pair comes last in enumeration. For a
        // dictionary filled by Add only, that is normally the highest index: with 3 categories, 0
        // and 1 start locked and 2 is never in the map. Empty subcategories are dropped, and each
        // list is a new copy, so removing locked items later leaves the full catalogue intact.
        levelItemsManager_LevelItems.AllLockedItemsOnThisLevel = allPosibleItemsOnThisLevel.Where
            (
                entry => !entry.Equals(allPosibleItemsOnThisLevel.Last())
            )
            .ToDictionary
            (
                entry => entry.Key,
                entry => entry.Value.Where(subEntry => subEntry.Value.Count > 0).ToDictionary
                (
                    subEntry => subEntry.Key,
                    subEntry => subEntry.Value.ToList<Item>()
                )
            );
    }
}
