/*
 * Base class for buttons that grow to 1.1 scale on hover and can show a tooltip object. Subclasses
 * create the tooltip and set isToolTipActive in their own OnPointerEnter. This class removes it,
 * destroying it on exit and on click; a click also restores the scale and plays the button sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonWithToolTip : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] protected float toolTipYOffset = -60;
    [SerializeField] protected GameObject toolTipPrefab;
    protected GameObject toolTip;
    protected bool isToolTipActive;
    [SerializeField] protected float toolTipXOffset;
    protected Image image;

    private void Awake()
    {
        // The Image on this same object is the one that gets scaled, so the button must carry an
        // Image for the pointer handlers to work.
        image = GetComponent<Image>();
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // Reusing the exit handler on click destroys any open tooltip, so a click that changes
        // scene or hides the button leaves no tooltip behind.
        OnPointerExit(eventData);
        image.transform.localScale = new Vector3(1f, 1f, 1f);
        SoundManager.Instance.PlaySound(SoundManager.ESound.Button);
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        image.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        image.transform.localScale = new Vector3(1f, 1f, 1f);

        // The flag guards Destroy so a tooltip is destroyed once and the next hover can create a
        // new one.
        if (isToolTipActive)
        {
            Destroy(toolTip);
            isToolTipActive = false;
        }
    }
}
