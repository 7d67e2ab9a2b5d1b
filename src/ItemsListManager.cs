/*
 * Keeps the list of spawned items. GetActiveItemsList returns the list itself, so callers see
 * later additions and removals.
 */
using System.Collections.Generic;

public class ItemsListManager
{
    List<Item> activeItemsList = new List<Item>();

    public void Init()
    {
        activeItemsList.Clear();
    }

    public void AddItem(Item item)
    {
        activeItemsList.Add(item);
    }

    public void RemoveItem(Item item)
    {
        activeItemsList.Remove(item);
    }

    public List<Item> GetActiveItemsList()
    {
        return activeItemsList;
    }
}
