/*
 * UnlockedItemsData maps a level number to that level's unlocked item triples. UnlockedItemEntry
 * holds one level's triples in a flat form that can be serialized.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UnlockedItemsData
{
    /// <summary>
    /// JsonUtility skips private fields and dictionaries, so this map is never written out
    /// directly.
    /// </summary>
    private Dictionary<int, List<UniversalItemInfoForUI>> unlockedItemsByLevel = new Dictionary<int, List<UniversalItemInfoForUI>>();
    public Dictionary<int, List<UniversalItemInfoForUI>> UnlockedItemsByLevelGetter => unlockedItemsByLevel;

    public void SetUnlockedItemsForTheWholeLevel(Dictionary<int, List<UniversalItemInfoForUI>> unlockedItemsByLevel)
    {
        // Stores the passed dictionary as it is, without copying it, so later changes by the
        // caller show up here.
        this.unlockedItemsByLevel = unlockedItemsByLevel;
    }
}

[Serializable]
public class UnlockedItemEntry
{
    public int level;
    public List<UniversalItemInfoForUI> universalItemsInfoForUI;

    public UnlockedItemEntry(int level, List<UniversalItemInfoForUI> universalItemsInfoForUI)
    {
        this.level = level;
        this.universalItemsInfoForUI = universalItemsInfoForUI;
    }
}
