/*
 * Creates and destroys item instances while keeping two registries in step: the IndexManager of
 * scene indexes and the active-items list in SaveAndLoadManager_SceneData. New items take the
 * lowest free index and have no parent. Loaded items reclaim their saved index and are put back at
 * their saved position and rotation. Destruction frees the index and the list entry before
 * destroying the GameObject, with children handled first. The index registry is emptied whenever
 * Manager_Game raises OnNeedToClearCounters.
 */
using UnityEngine;

public class Instantiation_Manipulations : MonoBehaviour
{
    #region Fields
    [SerializeField] private PrefabsManager_SceneData prefabsManager_SceneData;
    [SerializeField] private SaveAndLoadManager_SceneData saveAndLoadManager_SceneData;
    [SerializeField] private Installation_Manipulations installation_Manipulations;
    private IndexManager indexManager = new IndexManager();
    #endregion

    #region Init

    public void Init()
    {
        // Init must run before a level change for the index reset to reach this registry.
        Manager_Game.OnNeedToClearCounters += ClearIndexManager;
    }

    #endregion

    private void ClearIndexManager()
    {
        indexManager.Init();
    }

    public Item InstantiateNewItem(Item newItem)
    {
        // The new instance's info takes its position and rotation from the transform of the item
        // passed in.
        ActiveItemInfo itemInfo = new ActiveItemInfo(newItem.UniversalItemInfoForUI, indexManager.GetIndexForThisItemAndAddItToTheList(),
            newItem.transform.position, newItem.transform.rotation, ItemRelationshipManager.NO_PARENT);

        return InstantiateItem(itemInfo);
    }

    public Item InstantiateOldItem(ActiveItemInfo loadedItemInfo)
    {
        // Passing the saved index makes IndexManager record it unchanged instead of searching for
        // a free one.
        loadedItemInfo.itemIndexOnCurrentScene = indexManager.GetIndexForThisItemAndAddItToTheList(loadedItemInfo.itemIndexOnCurrentScene);
        Item spawnedItem = InstantiateItem(loadedItemInfo);
        // The saved position and rotation are applied after the instance has been initialised and
        // registered.
        spawnedItem.transform.position = loadedItemInfo.currentPosition;
        spawnedItem.transform.rotation = loadedItemInfo.currentRotation;
        return spawnedItem;
    }

    private Item InstantiateItem(ActiveItemInfo activeItemInfo)
    {
        Item spawnedItem = Instantiate(prefabsManager_SceneData.GetExactItemPrefab(activeItemInfo.preSummonItemInfo.category, activeItemInfo.preSummonItemInfo.subCategory, activeItemInfo.preSummonItemInfo.itemIndexInThisSubcategory));
        spawnedItem.Init(activeItemInfo);

        saveAndLoadManager_SceneData.AddItemToActiveItemsList(spawnedItem);

        return spawnedItem;
    }

    public void DestroyItemWithChildItems(Item item)
    {
        if(item.ItemRelationshipManager.ChildItemRelationshipManagers.Count > 0)
        {
            // Recursion is depth-first, so every descendant is unregistered and destroyed before
            // its parent.
            foreach(var child in item.ItemRelationshipManager.ChildItemRelationshipManagers)
            {
                DestroyItemWithChildItems(child.Item);
            }
        }
        DestroyItem(item);
    }

    public void DestroyItem(Item item)
    {
        indexManager.RemoveIndexFromTheList(item.ItemRelationshipManager.ItemIndexOnCurrentScene);
        saveAndLoadManager_SceneData.RemoveItemFromActiveItemsList(item);
        Destroy(item.gameObject);
    }

    private void OnDestroy()
    {
        // Removes the handler from the static event so that a destroyed component is no longer
        // invoked.
        Manager_Game.OnNeedToClearCounters -= ClearIndexManager;
    }
}
