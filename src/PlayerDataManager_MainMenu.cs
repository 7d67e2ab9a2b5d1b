/*
 * Holds the menu's copy of player progress and settings. The fields start at defaults: level 1
 * unlocked, volumes at 0.5, help on. Init replaces them from PlayerData and then raises
 * OnPlayerDataLoaded with the two volumes. SavePlayerData packs the current fields back into a
 * PlayerData and writes it. MainMenu calls Init once at start; LevelInMenu reads LevelDataList,
 * and MainMenuWindowsManager reads and writes the volumes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class PlayerDataManager_MainMenu : MonoBehaviour
{
    /// <summary>
    /// Holds one entry per level in order, with index 0 for level 1; zero marks a locked level.
    /// </summary>
    private List<int> levelDataList;
    public List<int> LevelDataList {
        get
        {
            return levelDataList;
        }
        set
        {
            levelDataList = value;
        }
    }

    private float musicVolume;
    public float MusicVolume {
        get
        {
            return musicVolume;
        }
        set
        {
            musicVolume = value;
        }
    }

    private float soundVolume;
    public float SoundVolume
    {
        get
        {
            return soundVolume;
        }
        set
        {
            soundVolume = value;
        }
    }

    private bool playerNeedHelp;
    public bool PlayerNeedHelp
    {
        get
        {
            return playerNeedHelp;
        }
        set
        {
            playerNeedHelp = value;
        }
    }

    /// <summary>
    /// The event is static, so listeners can subscribe without a reference to this object. It
    /// passes the music volume first, then the sound volume.
    /// </summary>
    public static Action<float, float> OnPlayerDataLoaded;

    public PlayerDataManager_MainMenu()
    {
        levelDataList = new List<int>() { 1, 0, 0, 0, 0 };
        musicVolume = 0.5f;
        soundVolume = 0.5f;
        playerNeedHelp = true;
    }

    public void Init()
    {
        LoadPlayerData();
        // The event is raised after loading so listeners receive the saved volumes, not the
        // defaults.
        OnPlayerDataLoaded?.Invoke(MusicVolume, SoundVolume);
    }

    public void SavePlayerData()
    {
        // This passes the current list object; PlayerData substitutes its own default only when
        // the list is null.
        PlayerData playerData = new PlayerData(
            levelDataList,
            musicVolume,
            soundVolume,
            playerNeedHelp);
        playerData.SavePlayerData();
    }

    private void LoadPlayerData()
    {
        PlayerData playerData = PlayerData.LoadPlayerData();
        LevelDataList = playerData.levelDataList;
        MusicVolume = playerData.musicVolume;
        SoundVolume = playerData.soundVolume;
        PlayerNeedHelp = playerData.playerNeedHelp;
    }

    public static void ClearExactLevel(int levelNumber)
    {
        // This method is static and does not depend on loaded state. It only forwards the number
        // to InstalledItemsData, leaving the unlock list and volumes untouched.
        InstalledItemsData.DeleteInstalledItemsData(levelNumber);
    }
}
