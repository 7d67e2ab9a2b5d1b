/*
 * Level state that shows the unlock counter and hides the final item button. It forwards each
 * locked-item count to the counter, and a count of zero reports player data value 2 to
 * UnlockNextLevelUI.
 */
using UnityEngine;

public class NotEverythingUnlockedState : LevelUnlockedState
{
    private UnlockLevelCounter unlockLevelCounter;


    public NotEverythingUnlockedState(UnlockNextLevelUI unlockNextLevelUI) : base(unlockNextLevelUI)
    {
        unlockLevelCounter = unlockNextLevelUI.UnlockLevelCounter;
    }

    public override void Enter()
    {
        unlockNextLevelUI.UnlockLevelCounter.gameObject.SetActive(true);
        unlockNextLevelUI.FinalItemButton.gameObject.SetActive(false);
    }

    public override void SetNumberOfLockedItems(int number)
    {
        unlockLevelCounter.SetNumberOfLockedItems(number);

        if (number == 0)
        {
            unlockNextLevelUI.UpdatePlayerData(2);
        }
    }
}
