/*
 * Plays the unlock animation. One frame after a request, it shows an icon with the sprite for the
 * given category and subcategory, 130 units right of that category's button, and starts a particle
 * effect at the icon. After one second it slides the icon onto the button over half a second while
 * fading the icon and its text image to transparent, then hides it. Init must run first because
 * the effect placement reads the cached RectTransform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockingIcon_UI : MonoBehaviour
{
    [SerializeField] private ParticleSystem unlockingEffect;
    [SerializeField] private List<CategoryButton_UI> categoryButtons;
    [SerializeField] private GameObject icon;
    [SerializeField] private Image iconImage;
    [SerializeField] private Image imageForText;
    private RectTransform iconRectTransform;

    public void Init()
    {
        iconRectTransform = icon.GetComponent<RectTransform>();
    }

    private void Awake()
    {
        unlockingEffect.gameObject.SetActive(false);
        HideIcon();
    }

    private void HideIcon()
    {
        icon.SetActive(false);
    }

    private void ShowIcon()
    {
        icon.SetActive(true);
        iconImage.color = new Color(1, 1, 1, 1); // Reset opacity to 1
        imageForText.color = new Color(1, 1, 1, 1);
    }

    public void StartVisualUnlocking(int categoryIndex, int subCategoryIndex)
    {
        ShowUnlocking(categoryIndex, subCategoryIndex);
    }

    public void ShowUnlocking(int categoryIndex, int subCategoryIndex)
    {
        StartCoroutine(UnlockingProcess(categoryIndex, subCategoryIndex));
    }

    private IEnumerator UnlockingProcess(int categoryIndex, int subCategoryIndex)
    {
        yield return null; // Wait one frame to not overlap with SubCategoryButton

        ShowIcon();
        ChangeIconSprite(categoryIndex, subCategoryIndex);
        ChangePosition(categoryIndex);

        StartCoroutine(MoveAndFadeIconToCategoryPosition(categoryIndex));
    }

    private void ChangeIconSprite(int categoryIndex, int subCategoryIndex)
    {
        // Both indices must be in range: the category picks a serialized button, and the
        // subcategory picks a sprite from that button's list.
        Sprite sprite = categoryButtons[categoryIndex].SpritesForThisCategory[subCategoryIndex];
        iconImage.sprite = sprite;
    }

    private void ChangePosition(int categoryIndex)
    {
        // The slide later starts from here, so the icon moves 130 units left onto the button
        // unless the button itself has moved.
        float xPosition = categoryButtons[categoryIndex].transform.position.x + 130;
        float yPosition = categoryButtons[categoryIndex].transform.position.y;
        Vector3 newPosition = new Vector3(xPosition, yPosition, 0);
        icon.transform.position = newPosition;
    }

    private IEnumerator MoveAndFadeIconToCategoryPosition(int categoryIndex)
    {
        MoveAndActivateUnlockingEffect();

        // The icon stays beside the button for one second while the particles play, then moves.
        yield return new WaitForSeconds(1);

        float xPosition = categoryButtons[categoryIndex].transform.position.x;
        float yPosition = categoryButtons[categoryIndex].transform.position.y;
        Vector3 newPosition = new Vector3(xPosition, yPosition, 0);

        float time = 0.5f;
        float elapsedTime = 0;

        Vector3 startPosition = icon.transform.position;
        Color iconStartColor = iconImage.color;
        Color iconStartColorForText = imageForText.color;

        // Progress is elapsedTime/time: after 0.25 s the icon is halfway and its alpha is 0.5; the
        // assignments after the loop set the exact end state, because the loop stops before
        // progress reaches 1.
        while (elapsedTime < time)
        {
            icon.transform.position = Vector3.Lerp(startPosition, newPosition, elapsedTime / time);
            iconImage.color = Color.Lerp(iconStartColor, new Color(1, 1, 1, 0), elapsedTime / time);
            imageForText.color = Color.Lerp(iconStartColorForText, new Color(1, 1, 1, 0), elapsedTime / time);

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        icon.transform.position = newPosition;
        iconImage.color = new Color(1, 1, 1, 0);
        imageForText.color = new Color(1, 1, 1, 0);

        HideIcon(); // Hide icon after moving
    }

    private void MoveAndActivateUnlockingEffect()
    {
        // The icon's canvas point is turned into screen coordinates and then into a world point 10
        // units beyond the main camera's near plane, so the world-space particles appear over the
        // icon.
        Vector2 position = RectTransformUtility.WorldToScreenPoint(null, iconRectTransform.position);

        float depthPositionToCorrectEffect = 10;
        Vector3 iconWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, Camera.main.nearClipPlane + depthPositionToCorrectEffect));

        unlockingEffect.gameObject.SetActive(true);
        unlockingEffect.transform.position = iconWorldPosition;
        unlockingEffect.Play();
    }
}
