/*
 * Replaces the base hover handling. It spawns one tooltip at the set offset, parents it under a
 * Canvas found in the scene and gives it fixed text; isToolTipActive stops a second tooltip while
 * one is shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UnlockLevelCounterImage : ButtonWithToolTip
{
    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (!isToolTipActive)
        {
            toolTip = Instantiate(toolTipPrefab, transform.position + new Vector3(toolTipXOffset, toolTipYOffset, 0), Quaternion.identity);
            toolTip.transform.SetParent(FindObjectOfType<Canvas>().transform);

            isToolTipActive = true;

            toolTip.GetComponent<ToolTip>().SetToolTipText("Complete level");
        }
    }
}
