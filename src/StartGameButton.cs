/*
 * Menu text button that resets its highlight and plays the click sound, then opens the
 * level-choosing window through MainMenuWindowsManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StartGameButton : HighlightedButton
{
    [SerializeField] private MainMenuWindowsManager mainMenuWindowsManager;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        mainMenuWindowsManager.OpenNewGameWindow();
    }
}
