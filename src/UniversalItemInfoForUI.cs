/*
 * Identifies an item by category, subcategory and position, with value equality, so Contains finds
 * an equal triple and it can serve as a key. Its public fields are what JsonUtility serializes.
 */
using System;

[Serializable]
public struct UniversalItemInfoForUI
{
    public int category;
    public int subCategory;
    public int itemIndexInThisSubcategory;

    public UniversalItemInfoForUI(int category, int subCategory, int itemIndexInThisSub)
    {
        this.category = category;
        this.subCategory = subCategory;
        this.itemIndexInThisSubcategory = itemIndexInThisSub;
    }

    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        UniversalItemInfoForUI other = (UniversalItemInfoForUI)obj;
        return category == other.category && subCategory == other.subCategory && itemIndexInThisSubcategory == other.itemIndexInThisSubcategory;
    }

    public override int GetHashCode()
    {
        // Combines the three fields; for example, (1, 2, 3) gives ((391 + 1) * 23 + 2) * 23 + 3 =
        // 207417.
        return (((17 * 23) + category.GetHashCode()) * 23 + subCategory.GetHashCode()) * 23 + itemIndexInThisSubcategory.GetHashCode();
    }
}
