/*
 * Places an image beside whichever category indicator is hovered. After each level-ready or
 * item-unlocked event it waits until the end of the frame, keeps only the indicators whose first
 * child is active, and records their screen positions in list order. MoveToCategory then jumps to
 * the recorded position for an index, shifted 80 units left, and shows the image. A pointer exit
 * from NewItemsIcons_UI hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CurrentCategoryIndicator_UI : MonoBehaviour
{
    [SerializeField] private Image image;
    float distanceFromCategoryButton = -80f;
    [SerializeField] private List<GameObject> allCategoryIndicators;
    private List<GameObject> activeCategoryIndicators;
    private List<Vector2> categoryIndicatorsPositions = new();
    private RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();

        NewItemsIcons_UI.OnMouseExit += Hide;
        Manager_LevelItems.OnLevelReady += RenewCategoryIndicators;
        NewItemsUnlocker_LevelItems.OnItemUnlocked += RenewCategoryIndicators;
    }

    private void RenewCategoryIndicators()
    {
        StartCoroutine(NextFrameSaveIconsPositions());
    }

    private IEnumerator NextFrameSaveIconsPositions()
    {
        // Positions are read after the frame has been laid out, so they reflect the indicators
        // shown this frame.
        yield return new WaitForEndOfFrame();
        categoryIndicatorsPositions.Clear();
        RenewActiveCategoryIndicatorsOnlyActive();    //because we deactivate for that moment
        Hide();

        foreach (var categoryIndicator in activeCategoryIndicators)
        {
            Vector2 position = categoryIndicator.GetComponent<RectTransform>().position;

            // With a null camera the point is returned as screen space, which matches an overlay
            // canvas.
            position = RectTransformUtility.WorldToScreenPoint(null, position);
            categoryIndicatorsPositions.Add(position);
        }
    }

    private void RenewActiveCategoryIndicatorsOnlyActive()
    {
        activeCategoryIndicators = new List<GameObject>();
        foreach (var categoryIndicator in allCategoryIndicators)
        {
            if (categoryIndicator.transform.GetChild(0).gameObject.activeSelf)
            {
                activeCategoryIndicators.Add(categoryIndicator);
            }
        }
    }

    public void MoveToCategory(int index)
    {
        Show();
        // The index is a position in the active-only list from the last renewal: with indicators 0
        // and 2 active, index 1 gives indicator 2's position.
        Vector2 moveVector = categoryIndicatorsPositions[index];
        // The offset is -80, so a recorded x of 500 puts the indicator at 420.
        moveVector.x += distanceFromCategoryButton;

        rectTransform.position = moveVector;
    }

    public void Hide()
    {
        image.enabled = false;
    }

    public void Show()
    {
        image.enabled = true;
    }

    private void OnDestroy()
    {
        NewItemsIcons_UI.OnMouseExit -= Hide;
        Manager_LevelItems.OnLevelReady -= RenewCategoryIndicators;
        NewItemsUnlocker_LevelItems.OnItemUnlocked -= RenewCategoryIndicators;
    }
}
