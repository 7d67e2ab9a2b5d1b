/*
 * Tooltip button that, after the base click handling, turns help on through
 * HelpManager.ChangeState(true), which also broadcasts the change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenHelpButton : ButtonWithToolTip
{
    [SerializeField] private HelpManager helpManager;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        helpManager.ChangeState(true);
    }
}
