/*
 * One level card in the choosing window. Init reads the card's saved state from
 * PlayerDataManager_MainMenu.LevelDataList. UpdateWindows then shows or hides the play and reset
 * buttons, fades the picture and sets the instruction text. NewGamesWindow calls Init on every
 * enable, so the card always reflects the data loaded at that moment.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LevelInMenu : MonoBehaviour
{
    [field: SerializeField] public int LevelNumber { get; set; }
    [SerializeField] private Image thisLevelImage;
    [SerializeField] private GoToThisLevelButton goToThisLevelButton;
    [SerializeField] private ClearThisLevelButton clearThisLevelButton;
    [SerializeField] private PlayerDataManager_MainMenu playerDataManager_MainMenu;
    [SerializeField] private TextMeshProUGUI instructionsText;
    /// <summary>
    /// Zero means the level is locked; any other value counts as unlocked.
    /// </summary>
    private int levelState;

    public void Init()
    {
        // LevelNumber is 1-based, so it must lie between 1 and the list length. With the default
        // list {1,0,0,0,0}, card 2 reads index 1 and gets 0, meaning locked.
        levelState = playerDataManager_MainMenu.LevelDataList[LevelNumber-1];
        UpdateWindows();
    }

    private void UpdateWindows()
    {
        if (levelState == 0)
        {
            goToThisLevelButton.gameObject.SetActive(false);
            clearThisLevelButton.gameObject.SetActive(false);
            SetTransparent(true);
        }
        else
        {
            goToThisLevelButton.gameObject.SetActive(true);
            clearThisLevelButton.gameObject.SetActive(true);
            SetTransparent(false);
        }

        // This runs after the button changes so the text matches the same levelState.
        CorrectLevelInstructions();
    }

    private void CorrectLevelInstructions()
    {
        // Level 1 never shows the hint, since no level comes before it.
        if (LevelNumber == 1)
        {
            instructionsText.gameObject.SetActive(false);
        }

        // Only levels 2 to 5 are handled here; a card outside that range keeps whatever text state
        // it already had.
        if (LevelNumber >= 2 && LevelNumber <= 5)
        {
            if (levelState == 0)
            {
                instructionsText.gameObject.SetActive(true);
                instructionsText.text = "Complete previous level";
            }
            else
            {
                instructionsText.gameObject.SetActive(false);
            }
        }
    }

    private void SetTransparent(bool makeTransparent)
    {
        Color imageColor = thisLevelImage.color;
        float transparentValue = 1;

        // Locked cards get alpha 0.3 and unlocked cards return to fully opaque; the image's RGB is
        // kept either way.
        if (makeTransparent) transparentValue = 0.3f;
        imageColor.a = transparentValue;

        thisLevelImage.color = imageColor;
    }
}
