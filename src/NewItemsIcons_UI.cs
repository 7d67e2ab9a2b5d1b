/*
 * Raises the static OnMouseExit event each time the pointer leaves this element; category
 * indicators and subcategory buttons hide in response.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class NewItemsIcons_UI : MonoBehaviour, IPointerExitHandler
{
    public static event Action OnMouseExit;

    public void OnPointerExit(PointerEventData eventData)
    {
        OnMouseExit?.Invoke();
    }
}
