/*
 * Play button on a level card. Hovering spawns a "Play Level" tooltip offset below the button. A
 * click clears the tooltip and scale through the base class, then asks MainMenu to load the card's
 * level.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GoToThisLevelButton : ButtonWithToolTip
{
    [SerializeField] LevelInMenu levelInMenu;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // LevelNumber comes from the linked card, so card 2 loads scene "Level2".
        MainMenu.Instance.StartGame(levelInMenu.LevelNumber);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);

        if (!isToolTipActive)
        {
            // The tooltip spawns at the button's position shifted by toolTipYOffset (default -60),
            // then moves under the first Canvas so it renders in the UI.
            toolTip = Instantiate(
                toolTipPrefab,
                transform.position + new Vector3(
                    0,
                    toolTipYOffset,
                    0),
                Quaternion.identity);

            toolTip.transform.SetParent(FindObjectOfType<Canvas>().transform);
            isToolTipActive = true;
            toolTip.GetComponent<ToolTip>().SetToolTipText("Play Level");
        }
    }
}
