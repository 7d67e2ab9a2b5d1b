/*
 * Text-only menu button. Hovering switches the child label to the highlight colour, and leaving
 * restores white. A click resets the colour and plays the button sound. Subclasses override
 * OnPointerClick, call base first, then perform their own action.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class HighlightedButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    Color defaultColor = new Color(1,1,1,1);
    Color highlightedTextColor = new Color(1, 0.7764706f, 0.0627451f, 1);
    private TextMeshProUGUI buttonText;

    private void Awake()
    {
        // Requires a direct child named "ButtonText" that has a TextMeshProUGUI, because
        // transform.Find with a plain name searches only immediate children.
        buttonText = transform.Find("ButtonText").GetComponent<TextMeshProUGUI>();
        buttonText.color = defaultColor;
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // Resetting the colour on click keeps the label from staying highlighted when the button's
        // panel is hidden and later shown again.
        OnPointerExit(eventData);
        SoundManager.Instance.PlaySound(SoundManager.ESound.Button);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        buttonText.color = highlightedTextColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        buttonText.color = defaultColor;
    }
}
