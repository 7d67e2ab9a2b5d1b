/*
 * Shows the end-of-level window and grows its inner panel from zero to full size over one second.
 * The next-level button is hidden on the last level.
 */
using System.Collections;
using UnityEngine;

public class EndLevelWindow : MonoBehaviour
{
    [SerializeField] private GameObject goToTheNextLevelButton;
    [SerializeField] private GameObject windows;

    public void Init()
    {
        gameObject.SetActive(true);
        // The button is hidden only when the current level equals MaxLevelsNumber.
        goToTheNextLevelButton.SetActive(Manager_LevelItems.LevelNumber != Manager_LevelItems.MaxLevelsNumber);

        StartCoroutine(AnimateWindowOpen());
    }
    IEnumerator AnimateWindowOpen()
    {
        windows.transform.localPosition = Vector3.zero;
        windows.transform.localScale = Vector3.zero;
        float timeToScale = 1f;
        float currentTime = 0f;
        // Scale follows elapsed time divided by timeToScale, so at 0.5 s the panel is half size.
        // The loop can end just short of full size, which is why scale is set to one afterward.
        while (currentTime <= timeToScale)
        {
            windows.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, currentTime / timeToScale);
            currentTime += Time.deltaTime;
            yield return null;
        }
        windows.transform.localScale = Vector3.one;
    }

}
