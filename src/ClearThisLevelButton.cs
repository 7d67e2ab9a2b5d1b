/*
 * Reset button on a level card. Hovering spawns a "Reset Level" tooltip below the button. Clicking
 * asks PlayerDataManager_MainMenu to clear that level's saved data and then hides the button. The
 * level stays unlocked, because the level list is not changed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClearThisLevelButton : ButtonWithToolTip
{
    [SerializeField] private LevelInMenu levelInMenu;

    public override void OnPointerClick(PointerEventData eventData)
    {
        // The clear runs before the base click, which destroys the tooltip. The button is then
        // deactivated, so it cannot be used again until LevelInMenu.Init shows it.
        PlayerDataManager_MainMenu.ClearExactLevel(levelInMenu.LevelNumber);
        base.OnPointerClick(eventData);
        gameObject.SetActive(false);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);

        // The flag stops a second tooltip from spawning if enter fires again before exit.
        if (!isToolTipActive)
        {
            toolTip = Instantiate(
                toolTipPrefab,
                transform.position + new Vector3(
                    0,
                    toolTipYOffset,
                    0),
                Quaternion.identity);

            // The tooltip is parented to the first Canvas found so it draws in the UI. SetParent
            // keeps its world position, so the Y offset still applies.
            toolTip.transform.SetParent(FindObjectOfType<Canvas>().transform);
            isToolTipActive = true;
            toolTip.GetComponent<ToolTip>().SetToolTipText("Reset Level");
        }
    }
}
