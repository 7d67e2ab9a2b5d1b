/*
 * Serializable snapshot of progress and settings, saved as JSON to playerData.json under
 * Application.persistentDataPath. SavePlayerData overwrites the file with this object.
 * LoadPlayerData reads it back; if the file is missing, it returns defaults (level 1 unlocked,
 * both volumes 0.5, help on) without creating the file.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class PlayerData
{
    public List<int> levelDataList;
    public float musicVolume;
    public float soundVolume;
    public bool playerNeedHelp;

    public PlayerData(List<int> levelDataList, float musicVolume, float soundVolume, bool playerNeedHelp)
    {
        // A null list falls back to the default with only level 1 unlocked; any other list is
        // stored as given.
        this.levelDataList = levelDataList != null ? levelDataList : new List<int>() { 1, 0, 0, 0, 0 };
        this.musicVolume = musicVolume;
        this.soundVolume = soundVolume;
        this.playerNeedHelp = playerNeedHelp;
    }

    public void SavePlayerData()
    {
        string playerDataJson = JsonUtility.ToJson(this);
        // WriteAllText replaces any earlier file, so only the newest save is kept.
        File.WriteAllText(Application.persistentDataPath + "/playerData.json", playerDataJson);
    }

    public static PlayerData LoadPlayerData()
    {
        string filePath = Application.persistentDataPath + "/playerData.json";

        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);
            return JsonUtility.FromJson<PlayerData>(json);
        }
        else
        {
            // A missing file is treated like a first run, and this warning is the only trace of
            // it.
            Debug.LogWarning("File not found");
            return new PlayerData(
                new List<int>() { 1, 0, 0, 0, 0 },
                0.5f,
                0.5f,
                true);
        }
    }
}
