/*
 * Shows progress toward 50 unlocks: both the text and the fill bar's x offset use 50 minus the
 * locked count.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UnlockLevelCounter : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI numberOfLockedItemsText;
    [SerializeField] private Image fillImage;
    private float startFillImageXOffset;

    private void Awake()
    {
        startFillImageXOffset = fillImage.rectTransform.anchoredPosition.x;
    }

    public void SetNumberOfLockedItems(int number)
    {
        numberOfLockedItemsText.text = (50 - number).ToString();

        // With a start offset of -200 and 30 locked, newXOffset is -200*20/50 = -80 and the bar
        // moves to -120; at 0 locked it reaches 0.
        float newXOffset = startFillImageXOffset * (50 - number) / 50;

        fillImage.rectTransform.anchoredPosition = new Vector2(startFillImageXOffset - newXOffset, fillImage.rectTransform.anchoredPosition.y);
    }
}
