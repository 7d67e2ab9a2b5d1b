/*
 * Finds the surface under the cursor on each FindSurfaceUnderMouse call. It skips cursors over UI
 * on BlockingLayer, raycasts from the camera with a layer mask chosen by what is being carried,
 * and pushes the hit point into MouseCast_Camera. It returns the first ISurface on the hit
 * collider or its ancestors and keeps that collider for OnMouseOverSurfaceWithActiveItem. Init
 * must run so the carpet flag follows the held item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SurfaceFinder_Camera : MonoBehaviour
{
    [SerializeField] private CurrentItem_Manipulations currentItem_Manipulations; //Ссылка на компонент манипуляции с предметом

    [SerializeField] public Camera mainCamera; //Ссылка на компонент камеры для нахождения мыши

    [SerializeField] private MouseCast_Camera mouseCastManager; //Ссылка на компонент пересечения мыши с поверхностью

    private Collider currentColliderFromSurfacePartOfTheObject; //Текущий коллайдер (часть обьекта - такие как Коробка и Бортики у балкона)

    /// <summary>
    /// Set from the held item's type when a moving item becomes active, and cleared when none is.
    /// </summary>
    private bool isMovingObjectIsCarpet;

    public Collider CurrentColliderFromSurfacePartOfTheObject => currentColliderFromSurfacePartOfTheObject;

    public void Init()
    {
        currentItem_Manipulations.OnActiveItemStateChanged += OnActiveItemStateChanged;
    }

    private void OnActiveItemStateChanged(bool isthereActiveMovingObject)
    {
        if (isthereActiveMovingObject)
        {
            isMovingObjectIsCarpet = currentItem_Manipulations.MovingItem.ItemSpecifications.GetItemType() == ItemSpecifications.ItemType.Carpet;
        }
        else
        {
            isMovingObjectIsCarpet = false;
        }
    }

    public ISurface FindSurfaceUnderMouse()
    {
        if (IsPointerOverBlockingLayer())
        {
            // The surface point is left unchanged here, unlike a raycast miss, which sets it to
            // null.
            return null; // Не выполняем rayCasting если событие происходит от определенного обьекта (BlockingLayer)
        }

        LayerMask layerMask = GetLayerMaskForRaycast();

        if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity, layerMask))
        {
            SetMouseSurfacePoint(hit.point);
            return FindSurfaceInHierarchy(hit.collider);
        }

        SetMouseSurfacePoint(null);
        return null;
    }

    private bool IsPointerOverBlockingLayer()
    {
        // All UI hits are collected and checked for BlockingLayer only when the pointer is over
        // some UI object; UI on other layers does not stop the raycast.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            PointerEventData pointerEventData = new PointerEventData(EventSystem.current)
            {
                position = Input.mousePosition
            };

            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointerEventData, results);

            return results.Exists(result => result.gameObject.layer == LayerMask.NameToLayer("BlockingLayer"));
        }
        return false;
    }

    private LayerMask GetLayerMaskForRaycast()
    {
        // A held carpet only hits Floor, another held item hits Floor and Default, and with
        // nothing held Carpet can be hit too.
        if (isMovingObjectIsCarpet)
        {
            return LayerMask.GetMask("Floor");
        }
        else
        {
            return currentItem_Manipulations.MovingItem ? LayerMask.GetMask("Floor", "Default") : LayerMask.GetMask("Floor", "Default", "Carpet");
        }
    }

    private void SetMouseSurfacePoint(Vector3? point)
    {
        mouseCastManager.MouseSurfacePoint = point;
    }

    private ISurface FindSurfaceInHierarchy(Collider collider)
    {
        // Stored even when no ISurface is found, so it reflects the last raycast hit.
        currentColliderFromSurfacePartOfTheObject = collider;
        // Walks from the hit object up through its parents, so a child collider of a surface
        // object still resolves to that surface.
        for (Transform parent = collider.transform; parent != null; parent = parent.parent)
        {
            ISurface surface = parent.GetComponent<ISurface>();
            if (surface != null)
            {
                return surface;
            }
        }
        return null;
    }

    private void OnDestroy()
    {
        currentItem_Manipulations.OnActiveItemStateChanged -= OnActiveItemStateChanged;
    }
}
