/*
 * Top-level manager kept across scene loads as a singleton. Awake destroys any later copy and
 * initialises the first one, which calls each sub-manager's Init in a fixed order, starting with
 * manipulations and scene data. Moving to the next level saves installed items, raises
 * OnNeedToClearCounters so that index and install registries reset, advances the level number and
 * loads the matching scene. Escape saves, loads the main menu and destroys this object once that
 * load finishes.
 */
using UnityEngine;
using System;

public class Manager_Game : MonoBehaviour
{
    #region Singleton

    public Manager_SceneData Manager_SceneData => manager_SceneData;
    public Manager_UI Manager_UI => manager_UI;
    public static Manager_Game Instance { get; private set; }

    #endregion Singleton

    [SerializeField] private Manager_SceneData manager_SceneData;
    [SerializeField] private Manager_UI manager_UI;
    [SerializeField] private Manager_Manipulations manager_Manipulations;
    [SerializeField] private Manager_States manager_States;
    [SerializeField] private Manager_Input manager_Input;
    [SerializeField] private Manager_Camera manager_Camera;
    [SerializeField] private PlayerDataManager_Game playerDataManager;

    public static Action OnNeedToClearCounters;

    private void Awake()
    {
        // A second instance, for example from re-entering a scene that contains one, removes
        // itself without subscribing to anything.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        
        Instance = this;
        DontDestroyOnLoad(this);
        Init();
    }

    public void Init()
    {
        Manager_Input.onESCKeyPressed += GoToMainMenu;
        manager_Manipulations.Init();
        manager_SceneData.Init();
        manager_UI.Init();
        manager_States.Init();
        manager_Camera.Init();
        playerDataManager.Init();
    }

    public void LoadNextLevel()
    {
        Manager_SceneData.SaveAndLoadManager_SceneData.SaveInstalledItems();
        // Saving comes first so the snapshot is taken before the counters are cleared.
        OnNeedToClearCounters?.Invoke();
        Manager_LevelItems.Instance.SetNextLevelNumber();
        // The scene name is "Level" followed by the number, so level 2 loads "Level2".
        LevelLoader.Instance.LoadLevel("Level" + Manager_LevelItems.LevelNumber.ToString());
    }

    public void GoToMainMenu()
    {
        Manager_SceneData.SaveAndLoadManager_SceneData.SaveInstalledItems();
        LevelLoader.Instance.LoadLevel("MainMenu");
        // Destruction waits for OnLevelLoaded, and the handler unsubscribes itself before
        // destroying the object.
        LevelLoader.OnLevelLoaded += DestroyThisObject;
    }

    private void DestroyThisObject()
    {
        LevelLoader.OnLevelLoaded -= DestroyThisObject;
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        
        // Only the registered instance subscribed to Escape, so only it unsubscribes.
        if(Instance == this)
        {
            Manager_Input.onESCKeyPressed -= GoToMainMenu;
        }
    }
}
