/*
 * Restores saved items in two passes. The first pass instantiates every saved entry, reclaiming
 * its saved index, and records it in a dictionary keyed by that index. The second pass installs
 * each item on its parent's ItemSurfaceManager or, without a parent, on a null surface. Because of
 * this split, a child can refer to a parent that comes later in the list. The dictionary is
 * cleared on OnNeedToClearCounters, and since Dictionary.Add throws on a repeated key, indexes
 * must be unique within one load.
 */
using System.Collections.Generic;
using UnityEngine;

public class PreviousItemsInstaller_SceneData : MonoBehaviour
{
    [SerializeField] private Instantiation_Manipulations instantiation_Manipulations;
    [SerializeField] private Installation_Manipulations installation_Manipulations;

    private List<ActiveItemInfo> loadedItemInfoList = new List<ActiveItemInfo>();
    private Dictionary<int, Item> itemsToInstall = new Dictionary<int, Item>();

    public void Init()
    {
        Manager_Game.OnNeedToClearCounters += ClearItemsToInstall;
    }

    private void ClearItemsToInstall()
    {
        itemsToInstall.Clear();
    }

    public void InstallAllSavedItems(List<ActiveItemInfo> itemsListToInstall)
    {
        // Keeps a reference to the caller's list and does not copy it.
        loadedItemInfoList = itemsListToInstall;

        FindAllSavedItems();
        SortParentsAndInstallItems();
    }

    private void FindAllSavedItems()
    {
        foreach (ActiveItemInfo activeItemInfo in loadedItemInfoList)
        {
            Item spawnedItem = instantiation_Manipulations.InstantiateOldItem(activeItemInfo);

            itemsToInstall.Add(activeItemInfo.itemIndexOnCurrentScene, spawnedItem);
        }
    }

    private void SortParentsAndInstallItems()
    {
        foreach (ActiveItemInfo activeItemInfo in loadedItemInfoList)
        {
            if (activeItemInfo.parentIndex != ItemRelationshipManager.NO_PARENT)
            {
                // The parent is looked up by its saved index, so it must be one of the entries
                // loaded in the first pass.
                Item parentItemToInstall = itemsToInstall[activeItemInfo.parentIndex];

                Item itemToInstall = itemsToInstall[activeItemInfo.itemIndexOnCurrentScene];
                // ItemInstall is used instead of the manual path, so restoring raises no install
                // events and plays no sound.
                installation_Manipulations.ItemInstall(itemToInstall, parentItemToInstall.ItemSurfaceManager);
            }
            else
            {
                Item itemToInstall = itemsToInstall[activeItemInfo.itemIndexOnCurrentScene];
                installation_Manipulations.ItemInstall(itemToInstall, null);
            }
        }
    }

    private void OnDestroy()
    {
        Manager_Game.OnNeedToClearCounters -= ClearItemsToInstall;
    }
}
