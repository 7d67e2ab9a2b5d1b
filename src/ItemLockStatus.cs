/*
 * Holds one locked flag for an item, starting as locked; both LockItem and the setter just write
 * it.
 */
using UnityEngine;

public class ItemLockStatus
{
    private bool isLocked = true;
    public bool IsLocked
    {
        get
        {
            return isLocked;
        }
        set
        {
            if (isLocked != value)
            {
                isLocked = value;
            }
        }
    }

    public void LockItem()
    {
        IsLocked = true;
    }
}
