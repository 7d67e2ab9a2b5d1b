/*
 * Level state that hides the unlock counter and shows the final item button with its highlight on,
 * unlike the activated state.
 */
using UnityEngine;

public class EverythingUnlockedButNotAcivatedState : LevelUnlockedState
{
    public EverythingUnlockedButNotAcivatedState(UnlockNextLevelUI unlockNextLevelUI) : base(unlockNextLevelUI)
    {
    }

    public override void Enter()
    {
        unlockNextLevelUI.UnlockLevelCounter.gameObject.SetActive(false);
        unlockNextLevelUI.FinalItemButton.gameObject.SetActive(true);
        unlockNextLevelUI.FinalItemHighlight.gameObject.SetActive(true);
    }
}
