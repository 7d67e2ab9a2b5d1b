/*
 * Tooltip button whose image is the child named "Image"; a click runs the base click handling and
 * then raises the static OnFinalItemButtonClicked action.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FinalItemButton : ButtonWithToolTip
{
    [SerializeField] private UnlockNextLevelUI unlockNextLevelUI;
    public static Action OnFinalItemButtonClicked;

    private void Awake()
    {
        image = transform.Find("Image").GetComponent<Image>();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        OnFinalItemButtonClicked?.Invoke();
    }
}
