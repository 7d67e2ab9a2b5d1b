/*
 * Tooltip-style button that runs the shared click handling, then closes the level-choosing window
 * and brings back the main menu buttons.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CloseLevelChoosing : ButtonWithToolTip
{
    [SerializeField] private MainMenuWindowsManager mainMenuWindowsManager;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        mainMenuWindowsManager.CloseNewGameWindow();
    }
}
