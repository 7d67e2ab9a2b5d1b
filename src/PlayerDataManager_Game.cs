/*
 * Holds the player's saved progress and settings and persists them through PlayerData.
 * levelDataList has one integer per level, indexed by level number minus one; the defaults give
 * level 1 the value 1 and every other level 0. When a level is ready, the data is loaded and
 * passed to the unlocking UI and the help manager. Updating a level's value saves right away, and
 * a value of 3 opens the next level. Changes to the help state are also saved at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerDataManager_Game : MonoBehaviour
{
    public static PlayerDataManager_Game Instance;

    [SerializeField] private HelpManager helpManager;
    [SerializeField] private UnlockingItemsManager_UI unlockingItemsManagerUI;

    // Data to save
    private List<int> levelDataList = new List<int>()
    {
        1,
        0,
        0,
        0,
        0,
        0,
        0
    };
    private float musicVolume = 0.5f;
    private float soundVolume = 0.5f;
    private bool playerNeedHelp = true;

    public void Init()
    {
        Instance = this;

        Manager_LevelItems.OnLevelReady += GetReadyForTheNewLevel;
        HelpManager.OnHelpStateChanged += UpdatePlayerNeedHelp;
    }

    private void UpdatePlayerNeedHelp(bool state)
    {
        playerNeedHelp = state;
        SavePlayerData();
    }

    public void GetReadyForTheNewLevel()
    {
        LoadPlayerData();
        // Level numbers start at 1, so level 3 reads index 2.
        unlockingItemsManagerUI.SetStateOfThisLevel(levelDataList[Manager_LevelItems.LevelNumber - 1]);

        helpManager.InitiateState(playerNeedHelp);
    }

    private void SavePlayerData()
    {
        PlayerData saveData = new PlayerData(levelDataList, musicVolume, soundVolume, playerNeedHelp);
        saveData.SavePlayerData();
    }

    private void LoadPlayerData()
    {
        PlayerData data = PlayerData.LoadPlayerData();
        // Loaded values replace the in-memory ones, including the defaults.
        levelDataList = data.levelDataList;
        musicVolume = data.musicVolume;
        soundVolume = data.soundVolume;
        playerNeedHelp = data.playerNeedHelp;
    }

    public void UpdateLevelDataList(int value)
    {
        levelDataList[Manager_LevelItems.LevelNumber - 1] = value;

        UnlockNextLevelIfNeeded(value);

        SavePlayerData();
    }

    private void UnlockNextLevelIfNeeded(int value)
    {
        // Only a value of exactly 3 unlocks the next level.
        if(value == 3)
        {
            // Index LevelNumber is the next level's slot; for level 2 it is index 2, which belongs
            // to level 3. The last level has no next level to open.
            if(Manager_LevelItems.LevelNumber < Manager_LevelItems.MaxLevelsNumber)
            {
                // Only a 0 is raised to 1, so a next level that already has progress keeps its
                // value.
                if(levelDataList[Manager_LevelItems.LevelNumber] == 0)
                {
                    levelDataList[Manager_LevelItems.LevelNumber] = 1;
                }
            }
        }
    }

    private void OnDestroy()
    {
        // Only the instance that subscribed in Init unsubscribes.
        if(Instance == this)
        {
            Manager_LevelItems.OnLevelReady -= GetReadyForTheNewLevel;
            HelpManager.OnHelpStateChanged -= UpdatePlayerNeedHelp;
        }
    }
}
