/*
 * Button that hides the end-of-level window when clicked. On hover it spawns a single "Close &
 * Continue" tooltip under the first Canvas found, using the offsets, prefab and active flag
 * inherited from ButtonWithToolTip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CancelEndGameButton : ButtonWithToolTip
{
    [SerializeField] private EndLevelWindow endLevelWindow;
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // Only the window object is deactivated; the level itself is left as it is.
        endLevelWindow.gameObject.SetActive(false);
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        // Creation is skipped while a tooltip is already marked active, so repeated enter events
        // don't stack copies.
        if (!isToolTipActive)
        {
            toolTip = Instantiate(toolTipPrefab, transform.position + new Vector3(toolTipXOffset, toolTipYOffset, 0), Quaternion.identity);
            toolTip.transform.SetParent(FindObjectOfType<Canvas>().transform);
            isToolTipActive = true;
            toolTip.GetComponent<ToolTip>().SetToolTipText("Close & Continue");
        }
    }

}
