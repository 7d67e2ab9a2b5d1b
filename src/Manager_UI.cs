/*
 * Starts the UI: Init calls each child component's Init in a fixed order, then subscribes to the
 * final-item-installed and level-ready events. When a level is ready it hides the end-level
 * window. When the final item is installed manually it initialises that window and reports player
 * data value 3 to UnlockNextLevelUI. Subscriptions are removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Manager_UI : MonoBehaviour
{
    [SerializeField] private UnlockNextLevelUI unlockNextLevelUI;
    [SerializeField] private EndLevelWindow endLevelWindow;
    [SerializeField] private UnlockingIcon_UI unlockingIconUI;
    public UnlockingIcon_UI UnlockingIcon_UI { get { return unlockingIconUI; } }
    [SerializeField] private UnlockingItemsManager_UI unlockingItemsManagerUI;
    public UnlockingItemsManager_UI UnlockingItemsManager_UI { get { return unlockingItemsManagerUI; } }
    [SerializeField] private UnlockButton_UI unlockButtonUI;
    [SerializeField] private Categories_UI categoriesUI;
    [SerializeField] private SubCategories_UI subCategoriesUI;

    /// <summary>
    /// A second Init call adds the handlers again, so each event would run them twice.
    /// </summary>
    public void Init()
    {
        InitAllComponents();

        Installation_Manipulations.OnFinalItemInstalledManually += HandleFinalItemInstalledManually;
        Manager_LevelItems.OnLevelReady += Renew;
    }

    private void Renew()
    {
        endLevelWindow.gameObject.SetActive(false);
    }

    private void HandleFinalItemInstalledManually()
    {
        endLevelWindow.Init();
        unlockNextLevelUI.UpdatePlayerData(3);
    }

    public void InitAllComponents()
    {
        categoriesUI.Init();
        subCategoriesUI.Init();
        unlockButtonUI.Init();
        unlockingIconUI.Init();
        unlockingItemsManagerUI.Init();
        // UnlockingItemsManager_UI.Init also calls the icon's Init, which only reassigns its
        // cached RectTransform.
        unlockNextLevelUI.Init();
    }

    private void OnDestroy()
    {
        Installation_Manipulations.OnFinalItemInstalledManually -= HandleFinalItemInstalledManually;
        Manager_LevelItems.OnLevelReady -= Renew;
    }
}
