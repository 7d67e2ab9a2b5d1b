/*
 * Sends unlock requests to the current level's NewItemsUnlocker_LevelItems. The U key and the
 * unlock button unlock at once, but a manual installation unlocks an item only if more than 10
 * seconds have passed since the last installation that did. It also keeps the locked-item count
 * and passes it, with the level state, to UnlockNextLevelUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockingItemsManager_UI : MonoBehaviour
{
    [SerializeField] private UnlockNextLevelUI unlockNextLevelUI;
    [SerializeField] private UnlockingIcon_UI unlockingIcon_UI;
    private NewItemsUnlocker_LevelItems newItemsUnlocker_LevelItems;
    private float installationCooldown = 10f;
    private float timeOfLastInstallation;
    private int numberOfLockedItems;

    private void Awake()
    {
        Manager_Input.OnUKeyPressed += UnlockRandomItem;
        Installation_Manipulations.OnItemInstalledManually += OnItemInstalledManually;
        Manager_LevelItems.OnLevelReady += GetReadyForTheNewLevel;
    }

    public void Init()
    {
        timeOfLastInstallation = Time.time;
        unlockingIcon_UI.Init();
    }

    private void OnItemInstalledManually()
    {
        // With the last unlock at 3 s, an installation at 12 s is ignored, and one at 13.5 s
        // unlocks and moves the timer to 13.5.
        if (Time.time - timeOfLastInstallation > installationCooldown)
        {
            timeOfLastInstallation = Time.time;
            UnlockRandomItem();
        }
    }

    public void UnlockRandomItem()
    {
        // The unlocker is assigned only on level ready, so this needs a level-ready event first.
        newItemsUnlocker_LevelItems.UnlockRandomItem();
    }

    private void GetReadyForTheNewLevel()
    {
        newItemsUnlocker_LevelItems = Manager_LevelItems.Instance.NewItemsUnlocker_LevelItems;
    }

    public void SetStateOfThisLevel(int state)
    {
        unlockNextLevelUI.SetStateOfThisLevel(state);
        UpdateNumberOfLockedItems();
    }

    /// <summary>
    /// Stores the count without touching the UI; a later UpdateNumberOfLockedItems or
    /// SetStateOfThisLevel shows it.
    /// </summary>
    public void JustSetNumberOfLockedItems(int number)
    {
        numberOfLockedItems = number;
    }
    public void SetNumberOfLockedItemsAndUpdateInUI(int number)
    {
        numberOfLockedItems = number;
        UpdateNumberOfLockedItems();
    }

    public void UpdateNumberOfLockedItems()
    {
        unlockNextLevelUI.SetNumberOfLockedItems(numberOfLockedItems);
    }

    private void OnDestroy()
    {
        Manager_LevelItems.OnLevelReady -= GetReadyForTheNewLevel;
        Installation_Manipulations.OnItemInstalledManually -= OnItemInstalledManually;
        Manager_Input.OnUKeyPressed -= UnlockRandomItem;
    }
}
