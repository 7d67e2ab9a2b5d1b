/*
 * Single camera controller that forwards Manager_Input events to whichever of two mode components
 * is active, starting with casual mode. Init must run before input arrives, since it sets the
 * active mode, stores the starting pose and subscribes the handlers. Each OnLevelReady restores
 * that pose plus a per-level offset. OnFKeyPressed starts a coroutine that lets the outgoing mode
 * finish its exit routine before swapping modes and raising OnCameraModeChanged.
 */
using System;
using System.Collections;
using UnityEngine;

public class Manager_Camera : MonoBehaviour
{
    [SerializeField] private FreeMode_Camera freeMode_Camera;
    [SerializeField] private CasualMode_Camera casualMode_Camera;
    [SerializeField] private MouseCast_Camera mouseCast_Camera;
    [SerializeField] private SurfaceFinder_Camera surfaceFinder_Camera;

    private ICameraMode currentCameraModeComponent;
    /// <summary>
    /// Set while a mode switch coroutine runs, so repeated switch requests during that time are
    /// ignored.
    /// </summary>
    private bool isModeChanging; //false

    public static Action<ICameraMode> OnCameraModeChanged;
    public static Manager_Camera Instance { get; private set; }

    private Vector3 startPosition;
    private Quaternion startRotation;

    private void Awake()
    {
        // The first instance becomes Instance; any later copy destroys its whole GameObject.
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Init()
    {
        InitialiseAllComponents();

        casualMode_Camera.Init();

        currentCameraModeComponent = casualMode_Camera; //Чтобы по умолчанию была активная одна из функций перемещения, вращения камеры


        // Captured after the components are initialised; OnResetPositionAndRotation returns to
        // this pose on every level.
        startPosition = transform.position;
        startRotation = transform.rotation;

        Manager_Input.OnMouseNearBorder += OnMouseNearBorder;
        Manager_Input.OnFKeyPressed += SwitchCameraMode;
        Manager_Input.OnScrollingWithWandSbuttons += OnScrollTheMouseWheelDuringDefaultState;
        Manager_Input.OnScrollingWithAandDbuttons += OnPressingAandDButtons;
        Manager_Input.OnMovingMouseWithMiddleButtonPressed += OnMovingMouseWithMiddleButtonPressed;

        Manager_LevelItems.OnLevelReady += OnResetPositionAndRotation;
    }

    private void OnResetPositionAndRotation()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;

        //камера по-разному поворачивается для разных уровней, поэтому поменяем позицию (там где она всегда должна быть)

        if(LevelItemsManager_LevelItems.Instance.Level == 2 || LevelItemsManager_LevelItems.Instance.Level == 5)
        {
            // Levels 2 and 5 shift the start by -2 on z, level 3 by (0, 0.5, -7) and level 4 by
            // (0, 6.5, -10); other levels keep the stored pose.
            transform.position += new Vector3(0, 0, -2);
        }
        else if(LevelItemsManager_LevelItems.Instance.Level == 3)
        {
            transform.position += new Vector3(0, 0.5f, -7);
        }
        else if (LevelItemsManager_LevelItems.Instance.Level == 4)
        {
            transform.position += new Vector3(0, 6.5f, -10);
        }
    }

    public void OnMovingMouseWithMiddleButtonPressed(Vector2 mousePositionChange)
    {
        currentCameraModeComponent.OnMovingMouseWithMiddleButtonPressed(mousePositionChange);
    }

    public void OnScrollTheMouseWheelDuringDefaultState(float delta)
    {
        currentCameraModeComponent.OnScrollTheMouseWheelDuringDefaultState(delta);
    }

    private void OnPressingAandDButtons(float delta)
    {
        currentCameraModeComponent.OnMoveLeftAndRight(delta);
    }

    private void OnMouseNearBorder(Manager_Input.MouseDirection direction)
    {
        currentCameraModeComponent.MoveCameraWhenMouseNearBorder(direction);
    }

    private void SwitchCameraMode()
    {
        if (isModeChanging) return;
        isModeChanging = true;
        StartCoroutine(SwitchCameraModeCorutine());
    }

    private IEnumerator SwitchCameraModeCorutine()
    {
        // Waits for the outgoing mode's exit routine, such as free mode turning back toward the
        // centre, before input starts going to the other mode.
        yield return StartCoroutine(currentCameraModeComponent.OnSwitchToOtherMode());

        if (currentCameraModeComponent is CasualMode_Camera)
        {
            currentCameraModeComponent = freeMode_Camera;
        }
        else
        {
            currentCameraModeComponent = casualMode_Camera;
        }
        OnCameraModeChanged?.Invoke(currentCameraModeComponent);

        // Cleared only after the swap and the event, so the next request can start a new switch.
        isModeChanging = false;
    }

    public void InitialiseAllComponents()
    {
        surfaceFinder_Camera.Init();
        mouseCast_Camera.Init();
    }

    private void OnDestroy()
    {
        // Removes every handler that Init added to the static events, which would otherwise keep
        // referencing this destroyed object.
        Manager_Input.OnMouseNearBorder -= OnMouseNearBorder;
        Manager_Input.OnFKeyPressed -= SwitchCameraMode;
        Manager_Input.OnScrollingWithWandSbuttons -= OnScrollTheMouseWheelDuringDefaultState;
        Manager_Input.OnMovingMouseWithMiddleButtonPressed -= OnMovingMouseWithMiddleButtonPressed;
        Manager_Input.OnScrollingWithAandDbuttons -= OnPressingAandDButtons;
        Manager_LevelItems.OnLevelReady -= OnResetPositionAndRotation;
    }
}
