/*
 * Category button that does nothing on click but, on pointer enter, raises the static OnMouseEnter
 * event with its sibling index; SubCategories_UI listens to that event to show the matching
 * subcategories. SetShow hides or shows the button's image object and takes it out of layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CategoryButton_UI : ButtonWithToolTip
{
    [SerializeField] private List<Sprite> spritesForThisCategory;
    public List<Sprite> SpritesForThisCategory { get { return spritesForThisCategory; } set { spritesForThisCategory = value; } }
    public static event Action<int> OnMouseEnter;

    [SerializeField] private GameObject buttonImageObject;
    public GameObject ButtonImageObject
    {
        get { return buttonImageObject; }
        set { buttonImageObject = value; }
    }
    private LayoutElement layoutElement;
    private int currentCategoryIndex;

    private void Awake()
    {
        layoutElement = GetComponent<LayoutElement>();
        // The index is read once in Awake, so later reordering of siblings does not change the
        // value sent on hover.
        currentCategoryIndex = transform.GetSiblingIndex();

        image = transform.GetChild(0).GetComponent<Image>();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);

        OnMouseEnter?.Invoke(currentCategoryIndex);
    }
    public void SetShow(bool show)
    {
        buttonImageObject.SetActive(show);
        // Ignoring layout lets the other buttons in the layout group close the gap left by a
        // hidden one.
        layoutElement.ignoreLayout = !show;
    }
}
