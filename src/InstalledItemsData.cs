/*
 * Persists a level's list of placed items as JSON in Application.persistentDataPath, one file per
 * level named installedItems_<level>.json. Saving writes the whole object through JsonUtility.
 * Loading returns an empty list for that level when no file exists. Deleting removes the file only
 * if it is present.
 */
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;

[Serializable]
public class InstalledItemsData
{
    public List<ActiveItemInfo> activeItemInfoList = new List<ActiveItemInfo>();
    
    public int levelNumber;

    public InstalledItemsData(List<ActiveItemInfo> installedItems, int levelNumber)
    {
        activeItemInfoList = installedItems;
        this.levelNumber = levelNumber;
    }

    public void SaveInstalledItems()
    {
        string json = JsonUtility.ToJson(this);
        File.WriteAllText(Application.persistentDataPath + "/" + "installedItems_" + levelNumber + ".json", json);
    }

    public static InstalledItemsData LoadInstalledItemsData(int levelNumber)
    {
        string path = Application.persistentDataPath + "/" + "installedItems_" + levelNumber + ".json";
        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);
            // JsonUtility fills the fields from the file, so the returned levelNumber is the
            // stored one, not the argument.
            return JsonUtility.FromJson<InstalledItemsData>(json);
        }
        
        else
        {
            Debug.LogWarning("File not found");
            // A missing file is not an error: callers get an empty list tagged with the requested
            // level.
            return new InstalledItemsData(new List<ActiveItemInfo>(), levelNumber);
        }
    }

    public static void DeleteInstalledItemsData(int levelNumber)
    {
        string path = Application.persistentDataPath + "/" + "installedItems_" + levelNumber + ".json";

        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }
}
