/*
 * Menu text button that resets its highlight and plays the click sound, then opens the settings
 * window through MainMenuWindowsManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OptionsButton : HighlightedButton
{
    [SerializeField] private MainMenuWindowsManager mainMenuWindowsManager;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        mainMenuWindowsManager.OpenSettingsWindow();
    }
}
