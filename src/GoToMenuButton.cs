/*
 * Button that returns to the main menu through Manager_Game. On hover it shows a "Save & Menu"
 * tooltip, created once while the inherited flag is clear.
 */
using UnityEngine.EventSystems;

public class GoToMenuButton : ButtonWithToolTip
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored in any state other than the default one, including the first frame
        // after Manager_States.Init, when no state is set yet. The check comes before the base
        // click, so base handling is skipped too.
        if (!Manager_States.Instance.IsDefault)
        {
            return;
        }
        base.OnPointerClick(eventData);
        Manager_Game.Instance.GoToMainMenu();
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (!isToolTipActive)
        {
            toolTip = Instantiate(toolTipPrefab, transform.position + new UnityEngine.Vector3(toolTipXOffset, toolTipYOffset, 0), UnityEngine.Quaternion.identity);
            toolTip.transform.SetParent(FindObjectOfType<UnityEngine.Canvas>().transform);
            isToolTipActive = true;
            toolTip.GetComponent<ToolTip>().SetToolTipText("Save & Menu");
        }
    }
}
