/*
 * Menu text button that plays the click sound and then quits the application.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class QuitGameButton : HighlightedButton
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        Application.Quit();
    }
}
