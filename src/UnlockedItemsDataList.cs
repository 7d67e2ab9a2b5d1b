/*
 * Converts between a dictionary of per-level item lists and a flat list of UnlockedItemEntry that
 * can be serialized, since Unity's serializer cannot store a Dictionary. One method fills the list
 * from a dictionary, and the other rebuilds a dictionary from the list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UnlockedItemsDataList
{
    public List<UnlockedItemEntry> unlockedItemEntryList = new List<UnlockedItemEntry>();

    public void CreateUnlockedItemListFromDictionary(Dictionary<int, List<UniversalItemInfoForUI>> dictionary)
    {
        // The list is cleared first so that a second call replaces the entries instead of
        // appending to them.
        unlockedItemEntryList.Clear();

        foreach (KeyValuePair<int, List<UniversalItemInfoForUI>> entry in dictionary)
        {
            unlockedItemEntryList.Add(new UnlockedItemEntry(entry.Key, entry.Value));
        }
    }

    public Dictionary<int, List<UniversalItemInfoForUI>> ConvertUnlockedItemListToDictionary()
    {
        Dictionary<int, List<UniversalItemInfoForUI>> dictionary = new Dictionary<int, List<UniversalItemInfoForUI>>();

        foreach (UnlockedItemEntry entry in unlockedItemEntryList)
        {
            // This uses indexer assignment, not Add, so if two entries share a level the later one
            // wins instead of throwing. The entry's own list object goes into the dictionary.
            dictionary[entry.level] = entry.universalItemsInfoForUI;
        }

        return dictionary;
    }
}
