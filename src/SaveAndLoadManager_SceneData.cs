/*
 * Connects scene items to saved data for the current level. Placed items are tracked in
 * ItemsListManager as they are added and removed. Saving, also bound to the L key, converts them
 * through ItemsInfoManager into InstalledItemsData keyed by level number. Loading reads that data
 * back and hands it to PreviousItemsInstaller_SceneData to rebuild the scene.
 */
using UnityEngine;

public class SaveAndLoadManager_SceneData : MonoBehaviour
{
    [SerializeField] private PreviousItemsInstaller_SceneData previousItemsInstaller_SceneData;
    private ItemsListManager itemsListManager = new ItemsListManager();
    private ItemsInfoManager itemsInfoManager = new ItemsInfoManager();
    /// <summary>
    /// Must run before the events fire; the subscriptions are removed in OnDestroy.
    /// </summary>
    public void Init()
    {
        Manager_Game.OnNeedToClearCounters += ClearItemsLists;
        Manager_Input.OnLKeyPressed += SaveInstalledItems;
    }

    /// <summary>
    /// Re-initializes both managers when Manager_Game signals that counters should be cleared.
    /// </summary>
    void ClearItemsLists()
    {
        itemsListManager.Init();
        itemsInfoManager.Init();
    }
    public void AddItemToActiveItemsList(Item item)
    {
        itemsListManager.AddItem(item);
    }
    public void RemoveItemFromActiveItemsList(Item item)
    {
        itemsListManager.RemoveItem(item);
    }
    public void SaveInstalledItems()
    {
        itemsInfoManager.CreateActiveItemsInfoList(itemsListManager.GetActiveItemsList());
        InstalledItemsData installedItemsData = new InstalledItemsData(itemsInfoManager.GetActiveItemsInfoList(), Manager_LevelItems.LevelNumber);
        installedItemsData.SaveInstalledItems();
    }
    /// <summary>
    /// Uses the current level number, so it must be called after that number is set for the level
    /// being loaded.
    /// </summary>
    public void LoadInstalledItems()
    {
        InstalledItemsData installedItemsData = InstalledItemsData.LoadInstalledItemsData(Manager_LevelItems.LevelNumber);
        itemsInfoManager.SetActiveItemsInfoList(installedItemsData.activeItemInfoList);
        this.previousItemsInstaller_SceneData.InstallAllSavedItems(itemsInfoManager.GetActiveItemsInfoList());
    }

    private void OnDestroy()
    {
        Manager_Game.OnNeedToClearCounters -= ClearItemsLists;
        Manager_Input.OnLKeyPressed -= SaveInstalledItems;
    }
}
