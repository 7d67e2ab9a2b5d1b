/*
 * Free camera mode that turns input events into Movement_Camera calls: left and right border
 * hovering and A/D strafe along the camera's right, up and down border hovering change height, a
 * middle-button drag rotates freely, and scrolling moves along the view direction. Leaving this
 * mode waits until the camera has turned back toward the scene centre.
 */
using System.Collections;
using UnityEngine;

public class FreeMode_Camera : MonoBehaviour, ICameraMode
{
    [SerializeField] private Movement_Camera movement_Camera; //Ссылка на компонент движения камеры  

    public void MoveCameraWhenMouseNearBorder(Manager_Input.MouseDirection direction)
    {
        switch (direction)
        {
            case Manager_Input.MouseDirection.Left:
                // 0.01 is scaled by 10 and by Speed inside MoveCameraLeftRight, so each call moves
                // 0.05 units with the default Speed of 0.5.
                movement_Camera.MoveCameraLeftRight(-0.01f);
                break;
            case Manager_Input.MouseDirection.Right:
                movement_Camera.MoveCameraLeftRight(0.01f);
                break;
            case Manager_Input.MouseDirection.Up:
                movement_Camera.MoveCameraUpDown(true);
                break;
            case Manager_Input.MouseDirection.Down:
                movement_Camera.MoveCameraUpDown(false);
                break;
        }
    }

    public void OnMovingMouseWithMiddleButtonPressed(Vector2 mousePositionChange)
    {
        movement_Camera.RotateCameraOnXandYAsMousePositionChanges(mousePositionChange * 5);
    }

    public IEnumerator OnSwitchToOtherMode()
    {
        yield return StartCoroutine(movement_Camera.RestoreInitialRotation());
    }

    public void OnMoveLeftAndRight(float delta)
    {
        movement_Camera.MoveCameraLeftRight(-delta);
    }

    public void OnScrollTheMouseWheelDuringDefaultState(float delta)
    {
        movement_Camera.MoveCameraForwardBackward(delta);
    }
}
