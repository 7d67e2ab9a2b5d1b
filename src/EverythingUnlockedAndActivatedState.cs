/*
 * Level state that hides the unlock counter and shows the final item button with its highlight
 * off; locked-item counts are ignored here.
 */
using UnityEngine;

public class EverythingUnlockedAndActivatedState : LevelUnlockedState
{
    public EverythingUnlockedAndActivatedState(UnlockNextLevelUI unlockNextLevelUI) : base(unlockNextLevelUI)
    {
    }

    public override void Enter()
    {
        unlockNextLevelUI.UnlockLevelCounter.gameObject.SetActive(false);
        unlockNextLevelUI.FinalItemButton.gameObject.SetActive(true);
        unlockNextLevelUI.FinalItemHighlight.gameObject.SetActive(false);
    }
}
