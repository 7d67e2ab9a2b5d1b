using System.Collections;
using UnityEngine;

/// <summary>
/// One way of moving the camera; Manager_Camera forwards the input to the current mode.
/// </summary>
public interface ICameraMode
{
    void MoveCameraWhenMouseNearBorder(Manager_Input.MouseDirection direction);

    void OnMovingMouseWithMiddleButtonPressed(Vector2 mousePositionChange);

    void OnMoveLeftAndRight(float delta);

    /// <summary>
    /// Runs before the switch to the other mode; the switch waits for it to end.
    /// </summary>
    IEnumerator OnSwitchToOtherMode();

    void OnScrollTheMouseWheelDuringDefaultState(float delta);
}
