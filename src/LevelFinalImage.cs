/*
 * Shows the end-of-level picture for the current level whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFinalImage : MonoBehaviour
{
    [SerializeField] private Image finalImage;
    [SerializeField] private Sprite[] finalImages;
    private void OnEnable()
    {
        // Level numbers start at 1, so level 1 uses element 0, and the array needs a sprite for
        // every level.
        SetFinalImage(Manager_LevelItems.LevelNumber - 1);
    }
    public void SetFinalImage(int index)
    {
        finalImage.sprite = finalImages[index];
    }
}
