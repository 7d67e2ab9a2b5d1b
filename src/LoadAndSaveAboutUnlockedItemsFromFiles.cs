/*
 * Stores unlock data as JSON in the app's persistent data folder, in one file per level named
 * after the level number. Saving flattens the dictionary through UnlockedItemsDataList before
 * calling JsonUtility. Loading converts the list back to a dictionary and wraps it in a new
 * UnlockedItemsData.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class LoadAndSaveAboutUnlockedItemsFromFiles
{
    public static void SaveUnlockedItemsData(UnlockedItemsData data, int level)
    {
        UnlockedItemsDataList dataList = new UnlockedItemsDataList();
        dataList.CreateUnlockedItemListFromDictionary(data.UnlockedItemsByLevelGetter);

        string json = JsonUtility.ToJson(dataList);
        // Each save rewrites the whole file; for level 2 the file is unlockedItemsData_2.json.
        File.WriteAllText(Application.persistentDataPath + "/unlockedItemsData_" + level.ToString() + ".json", json);
    }

    public static UnlockedItemsData LoadUnlockedItemsData(int level)
    {
        string path = Application.persistentDataPath + "/unlockedItemsData_" + level.ToString() + ".json";

        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);
            UnlockedItemsDataList dataList = JsonUtility.FromJson<UnlockedItemsDataList>(json);
            Dictionary<int, List<UniversalItemInfoForUI>> unlockedItemsDictionary = dataList.ConvertUnlockedItemListToDictionary();
            UnlockedItemsData unlockedItemsData = new UnlockedItemsData();
            unlockedItemsData.SetUnlockedItemsForTheWholeLevel(unlockedItemsDictionary);
            return unlockedItemsData;
        }

        // A missing file gives empty data, so nothing beyond the initially available items is
        // unlocked.
        return new UnlockedItemsData(); // Return a new instance if no data exists
    }
}
