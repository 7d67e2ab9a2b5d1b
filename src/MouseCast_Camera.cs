using UnityEngine;

public class MouseCast_Camera : MonoBehaviour
{
    [SerializeField] private SurfaceFinder_Camera surfaceFinder_Camera; //Ссылка на компонент нахождения поверхности

    [SerializeField] private CurrentItem_Manipulations currentItem_Manipulations; //Ссылка на компонент обработки манипуляций с предметом

    [SerializeField] private GameObject hitPointSphere; //Маркер точки под курсором

    private Vector3? mouseSurfacePoint; //Точка поверхности под курсором

    public ISurface CurrentSurface { get; set; } //Текущая поверхность (то на что я смотрю)

    /// <summary>
    /// Setting the point also moves the cursor marker; null hides it.
    /// </summary>
    public Vector3? MouseSurfacePoint
    {
        get => mouseSurfacePoint;
        set
        {
            mouseSurfacePoint = value;
            if (mouseSurfacePoint != null)
            {
                hitPointSphere.transform.position = mouseSurfacePoint.Value;
                hitPointSphere.SetActive(true);
            }
            else
            {
                hitPointSphere.SetActive(false);
            }
        }
    }

    public void Init()
    {
        Manager_LevelItems.OnLevelReady += GetReadyForTheNewLevel;
    }

    private void GetReadyForTheNewLevel()
    {
        hitPointSphere.SetActive(false);
    }

    private void Update()
    {
        ProcessMouseInteraction();
    }

    /// <summary>
    /// The old surface gets its exit call before the new one is handled, and only when the surface
    /// changed.
    /// </summary>
    private void ProcessMouseInteraction()
    {
        ISurface newSurface = surfaceFinder_Camera.FindSurfaceUnderMouse(); //Поиск поверхности, которая находится под курсором

        if (newSurface != CurrentSurface)
        {
            CurrentSurface?.OnMouseExitSurface();
        }

        if (newSurface != null)
        {
            if (currentItem_Manipulations.MovingItem == null)
            {
                newSurface.OnMouseOverSurface(); //Смотрим НА поверхность, пока еще ничего не держим
            }
            else
            {
                // MouseSurfacePoint was set by the finder in the same call and is not null once a
                // surface was hit; the surface may move the point, for example onto a box top.
                MouseSurfacePoint = newSurface.OnMouseOverSurfaceWithActiveItem(MouseSurfacePoint.Value, surfaceFinder_Camera.CurrentColliderFromSurfacePartOfTheObject, currentItem_Manipulations.MovingItem);
            }
        }
        // Stored after handling, so the next frame compares against this frame's surface.
        CurrentSurface = newSurface;
    }

    private void OnDestroy()
    {
        Manager_LevelItems.OnLevelReady -= GetReadyForTheNewLevel;
    }
}
