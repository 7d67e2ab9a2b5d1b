using System.Collections;
using UnityEngine;

public class CasualMode_Camera : MonoBehaviour, ICameraMode
{
    [SerializeField] private Movement_Camera movement_Camera; //Ссылка на компонент движения камеры

    public void Init()
    {
        movement_Camera.Init();
    }

    /// <summary>
    /// Only the sign of the vertical drag matters here; its size and horizontal part are ignored,
    /// and a drag with no vertical part does not tilt.
    /// </summary>
    public void OnMovingMouseWithMiddleButtonPressed(Vector2 mousePositionChange)
    {
        if (mousePositionChange.y == 0)
        {
            return;
        }
        var side = mousePositionChange.y > 0 ? Manager_Input.MouseDirection.Up : Manager_Input.MouseDirection.Down;
        movement_Camera.RotateCamera(side);
    }

    /// <summary>
    /// Left and right orbit around the room centre; up and down only change height.
    /// </summary>
    public void MoveCameraWhenMouseNearBorder(Manager_Input.MouseDirection direction)
    {
        switch (direction)
        {
            case Manager_Input.MouseDirection.Left:
                movement_Camera.MoveCameraAroundTheCenter(true);
                break;
            case Manager_Input.MouseDirection.Right:
                movement_Camera.MoveCameraAroundTheCenter(false);
                break;
            case Manager_Input.MouseDirection.Up:
                movement_Camera.MoveCameraUpDown(true);
                break;
            case Manager_Input.MouseDirection.Down:
                movement_Camera.MoveCameraUpDown(false);
                break;
        }
    }

    /// <summary>
    /// Positive A/D input orbits with toRight true, which turns by a negative angle.
    /// </summary>
    public void OnMoveLeftAndRight(float delta)
    {
        movement_Camera.MoveCameraAroundTheCenter(delta > 0);
    }

    /// <summary>
    /// Casual mode has nothing to undo, so switching away completes at once.
    /// </summary>
    public IEnumerator OnSwitchToOtherMode()
    {
        yield break;
    }

    public void OnScrollTheMouseWheelDuringDefaultState(float delta)
    {
        movement_Camera.MoveCameraToCenter(delta);
    }
}
