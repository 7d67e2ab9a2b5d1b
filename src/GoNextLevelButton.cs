/*
 * Button that asks Manager_Game to load the next level on click. On hover it shows a "Next Level"
 * tooltip, creating it only while the inherited active flag is clear.
 */
using UnityEngine.EventSystems;

public class GoNextLevelButton : ButtonWithToolTip
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        // The base click handling runs first, then the level load.
        base.OnPointerClick(eventData);
        Manager_Game.Instance.LoadNextLevel();
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (!isToolTipActive)
        {
            toolTip = Instantiate(toolTipPrefab, transform.position + new UnityEngine.Vector3(toolTipXOffset, toolTipYOffset, 0), UnityEngine.Quaternion.identity);
            toolTip.transform.SetParent(FindObjectOfType<UnityEngine.Canvas>().transform);
            isToolTipActive = true;
            toolTip.GetComponent<ToolTip>().SetToolTipText("Next Level");
        }
    }
    

}
