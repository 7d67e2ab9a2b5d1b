/*
 * Starts a level's item setup. In Start it raises OnLevelStartsLoading, runs the initiators in
 * order, then raises OnLevelReady. The catalogue is built before saved unlocks are applied, and
 * the unlocker gets its UI references last.
 */
using System;
using UnityEngine;

public class Manager_LevelItems : MonoBehaviour
{
    [SerializeField] private NewItemsUnlocker_LevelItems newItemsUnlocker_LevelItems;
    [SerializeField] private AllItemsInitiator_LevelItems allItemsInitiator_LevelItems;
    [SerializeField] private SavesAndUnlocksInitiator_LevelItems savesAndUnlocksInitiator_LevelItems;
    [SerializeField] private LevelItemsManager_LevelItems levelItemsManager_LevelItems;

    public static Manager_LevelItems Instance;
    public static Action OnLevelStartsLoading;
    public static Action OnLevelReady;
    /// <summary>
    /// These static accessors read through Instance, so using them before Awake sets it throws a
    /// NullReferenceException.
    /// </summary>
    public static int LevelNumber { get => Instance.levelNumber; set => Instance.levelNumber = value; }
    public static int MaxLevelsNumber => Instance.maxLevelsNumber;
    public NewItemsUnlocker_LevelItems NewItemsUnlocker_LevelItems => Instance.newItemsUnlocker_LevelItems;
    public LevelItemsManager_LevelItems LevelItemsManager_LevelItems => Instance.levelItemsManager_LevelItems;

    /// <summary>
    /// Start initializes this field, not newItemsUnlocker_LevelItems above, and the two serialized
    /// fields can point at different objects.
    /// </summary>
    [SerializeField] private NewItemsUnlocker_LevelItems newItemsUnlocker;
    [SerializeField] private int levelNumber = 1;
    private int maxLevelsNumber = 5;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        OnLevelStartsLoading?.Invoke();

        allItemsInitiator_LevelItems.Init();
        savesAndUnlocksInitiator_LevelItems.Init(levelNumber);
        levelItemsManager_LevelItems.Init(levelNumber);
        newItemsUnlocker.Init();

        OnLevelReady?.Invoke();
    }

    public void SetNextLevelNumber()
    {
        // Wraps around after the last level: with 5 levels, 5 becomes 6 and is then reset to 1.
        LevelNumber++;

        if (LevelNumber > maxLevelsNumber)
        {
            LevelNumber = 1;
        }
    }
}
