/*
 * Builds the save snapshot of active items as one ActiveItemInfo per item, holding its UI info,
 * scene index, position, rotation and parent index. The getter returns the live list, and the
 * setter replaces it by reference.
 */
using System.Collections.Generic;

public class ItemsInfoManager
{
    List<ActiveItemInfo> activeItemsInfoList = new List<ActiveItemInfo>();

    public void Init()
    {
        activeItemsInfoList.Clear();
    }

    public void CreateActiveItemsInfoList(List<Item> activeItemsList)
    {
        // Each rebuild starts from empty, so entries from earlier snapshots never accumulate.
        activeItemsInfoList.Clear();

        foreach (Item item in activeItemsList)
        {
            activeItemsInfoList.Add(new ActiveItemInfo(item.UniversalItemInfoForUI, 
                item.ItemRelationshipManager.ItemIndexOnCurrentScene, item.transform.position, 
                item.transform.rotation, item.ItemRelationshipManager.ItemsParentsIndex));
        }
    }

    public List<ActiveItemInfo> GetActiveItemsInfoList()
    {
        return activeItemsInfoList;
    }

    public void SetActiveItemsInfoList(List<ActiveItemInfo> list)
    {
        activeItemsInfoList = list;
    }
}
