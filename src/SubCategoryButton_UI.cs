/*
 * Subcategory button that moves a shared indicator onto itself on hover, hides the indicator on
 * exit, and raises OnSubCategoryButtonClicked with its sibling index on click. SmoothlyDissapear
 * fades buttonImage to transparent over half a second and then hides the button. ResetButton shows
 * or hides it at once and cancels any running fade. isVisible stops a fade from starting on a
 * button that is already hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SubCategoryButton_UI : ButtonWithToolTip
{
    [SerializeField] private CurrentSubCategoryIndicator_UI currentSubCategoryIndicator;
    [SerializeField] private Image buttonImage;
    private Coroutine fadeCoroutine;
    private LayoutElement layoutElement;
    public static Action<int> OnSubCategoryButtonClicked;
    private bool isVisible = true;

    private int subCategoryIndex;

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        currentSubCategoryIndicator.MoveToCategory(transform.position);
    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        currentSubCategoryIndicator.Hide();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        OnSubCategoryButtonClicked?.Invoke(subCategoryIndex);
    }

    private void Awake()
    {
        layoutElement = GetComponent<LayoutElement>();
        // This equals the button's position in SubCategories_UI's list only when every earlier
        // sibling is a subcategory button.
        subCategoryIndex = transform.GetSiblingIndex();

        buttonImage.gameObject.SetActive(false);

        image = transform.GetChild(0).GetComponent<Image>();
    }

    public void SmoothlyDissapear()
    {
        if (!isVisible)
            return;

        // Stopping the previous fade keeps two coroutines from writing alpha at the same time.
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }

        fadeCoroutine = StartCoroutine(Fade());
    }

    private IEnumerator Fade()
    {
        buttonImage.gameObject.SetActive(true);
        float duration = 0.5f;
        // Fading starts from the current alpha: from 1, at t = 0.25 of 0.5 s the alpha is 0.5; a
        // restarted fade continues from wherever the last one stopped.
        float startAlpha = buttonImage.color.a;
        float targetAlpha = 0;
        float t = 0;

        while (t < duration)
        {
            float alpha = Mathf.Lerp(startAlpha, targetAlpha, t / duration);
            buttonImage.color = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, alpha);
            yield return null;
            t += Time.deltaTime;
        }

        buttonImage.color = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, targetAlpha);
        // This call stops this coroutine itself, but nothing follows it, and it leaves the button
        // hidden and out of layout.
        ResetButton(true);
    }

    public void ResetButton(bool shouldBeHiden)
    {
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }

        // Set to 0 alpha when hiden
        if (shouldBeHiden)
        {
            layoutElement.ignoreLayout = true;
            buttonImage.color = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, 0);
            isVisible = false;
            buttonImage.gameObject.SetActive(false);
        }
        else // Set to 1 alpha when shown
        {
            layoutElement.ignoreLayout = false;
            buttonImage.color = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, 1);
            isVisible = true;
            buttonImage.gameObject.SetActive(true);
        }

        fadeCoroutine = null;

        buttonImage.gameObject.SetActive(!shouldBeHiden);
    }

    public void UpdateImageForChosenCategory(Sprite sprite)
    {
        buttonImage.sprite = sprite;
    }
}
