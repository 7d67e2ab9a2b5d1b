/*
 * Close button for the settings window. It plays the click and resets its highlight, then raises a
 * static event that MainMenuWindowsManager handles by saving the volumes and hiding the window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CloseSettingsWindow : HighlightedButton
{
    public static System.Action OnSettingsWindowClosed;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        OnSettingsWindowClosed?.Invoke();
    }
}
