/*
 * Initialises the manipulation components in order: instantiation first, which subscribes the
 * index reset, then the selector, which builds its helpers, then the current-item component. Also
 * defines IndexManager, which hands out scene indexes: new items take the smallest positive
 * integer not in use, loaded items reuse their saved index, and removed indexes become free again.
 */
using System;
using UnityEngine;

public class Manager_Manipulations : MonoBehaviour
{
    [SerializeField] private ItemsSelector_Manipulations itemsSelector_Manipulations;
    [SerializeField] private CurrentItem_Manipulations currentItem_Manipulations;
    [SerializeField] private Installation_Manipulations installation_Manipulations;
    [SerializeField] private Instantiation_Manipulations instantiation_Manipulations;

    public void Init()
    {
        InitialiseAllComponents();
    }
    private void InitialiseAllComponents()
    {
        instantiation_Manipulations.Init();
        itemsSelector_Manipulations.Init();
        currentItem_Manipulations.Init();
    }
    private void Test()
    {
        Debug.Log("111");
    }
}

public class IndexManager
{
    public const int HAS_NO_PREVIOUS_INDEX = -1;

    public void Init()
    {
        CurrentIndexes.Clear();
    }

    public int GetIndexForThisItemAndAddItToTheList(int previousIndex = HAS_NO_PREVIOUS_INDEX)
    {
        // A saved index is recorded as given, so an item reloaded from a save keeps the number its
        // parent references point to.
        if(previousIndex != HAS_NO_PREVIOUS_INDEX)
        {
            CurrentIndexes.Add(previousIndex);
            return previousIndex;
        }

        // Search starts at 1, so the -1 marker is never handed out; for example, with {1, 2, 4} in
        // use the result is 3, and with none in use it is 1.
        int index = 1;
        while (CurrentIndexes.Contains(index))
        {
            index++;
        }
        CurrentIndexes.Add(index);
        return index;
    }

    public void RemoveIndexFromTheList(int index)
    {
        // List.Remove deletes the first matching entry; an index that is not present leaves the
        // list unchanged.
        CurrentIndexes.Remove(index);
    }
    private System.Collections.Generic.List<int> CurrentIndexes = new System.Collections.Generic.List<int>();
}
