/*
 * Tooltip button that, after the base click handling, turns help off through
 * HelpManager.ChangeState(false), which also broadcasts the change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CloseHelpButton : ButtonWithToolTip
{
    [SerializeField] private HelpManager helpManager;
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        helpManager.ChangeState(false);
    }
}
