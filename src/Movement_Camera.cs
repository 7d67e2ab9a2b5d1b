/*
 * Moves and rotates the camera for both modes, using limits and speeds from a Parameters_Camera
 * created in Init, which must run before any movement call. Each move passes its new position
 * through ClampPosition, and orbiting and moving toward the centre use a target point at the scene
 * centre's x and z but at the camera's own height. While RestoreInitialRotation turns the camera
 * back, the isReturningToInitialRotation flag makes the move methods and RotateCamera return
 * without acting. OnLevelReady re-applies the per-level limits.
 */
using System.Collections;
using UnityEngine;

public class Movement_Camera : MonoBehaviour
{
    [SerializeField] private CasualMode_Camera object_Camera;
    
    private Parameters_Camera parameters_Camera;

    /// <summary>
    /// True only while ReturnToCenterViewRotation runs.
    /// </summary>
    private bool isReturningToInitialRotation = false;

    public void Init()
    {
        parameters_Camera = new Parameters_Camera();
        parameters_Camera.Init();

        isReturningToInitialRotation = false;

        Manager_LevelItems.OnLevelReady += CorrectionsForExactLevel;
    }

    private void CorrectionsForExactLevel()
    {
        parameters_Camera.ChangeForExactLevel(LevelItemsManager_LevelItems.Instance.Level);
    }

    public void RotateCameraOnXandYAsMousePositionChanges(Vector2 mousePositionChange)
    {
        // Yaw turns about world up so the horizon stays level, and pitch turns about the camera's
        // own right; a positive y drag tilts the view up.
        transform.Rotate(Vector3.up, mousePositionChange.x * parameters_Camera.CameraMovementSpeedOnMouseDrag, Space.World);
        transform.Rotate(Vector3.right, -mousePositionChange.y * parameters_Camera.CameraMovementSpeedOnMouseDrag, Space.Self);
    }

    public IEnumerator RestoreInitialRotation()
    {
        // A second call during a running return ends at once instead of starting another
        // interpolation.
        if (isReturningToInitialRotation)
        {
            yield break;
        }

        yield return StartCoroutine(ReturnToCenterViewRotation());
    }

    private IEnumerator ReturnToCenterViewRotation()
    {
        isReturningToInitialRotation = true;
        // The direction ignores height, so the target has zero pitch and faces the centre's x and
        // z.
        Vector3 directionToCenter = GetDirectionToCenter();
        // Zero when the camera is straight above or below the centre, where no facing can be
        // derived; the flag is reset before leaving.
        if (directionToCenter == Vector3.zero)
        {
            isReturningToInitialRotation = false;
            yield break;
        }

        Quaternion targetRotation = Quaternion.LookRotation(directionToCenter);

        while (Quaternion.Angle(transform.rotation, targetRotation) > 0.1f)
        {
            // Lerping by deltaTime × 5 each frame closes a fixed share of the remaining angle, so
            // the turn slows near the end; the loop stops within 0.1 degrees and then snaps to the
            // exact target.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * parameters_Camera.CameraRotationBackSpeed);
            yield return null;
        }

        transform.rotation = targetRotation;
        isReturningToInitialRotation = false;
    }

    private Vector3 GetDirectionToCenter()
    {
        Vector3 directionToCenter = (parameters_Camera.CenterOfTheScene - new Vector3(transform.position.x, parameters_Camera.CenterOfTheScene.y, transform.position.z)).normalized;

        return directionToCenter;
    }

    public void MoveCameraToCenter(float delta)
    {
        if (isReturningToInitialRotation)
        {
            return;
        }
        // A wheel delta of 0.1 becomes 1, so with Speed 0.5 the camera moves 0.5 units in either
        // direction.
        delta *= 10;
        Vector3 newPosition;
        if (delta > 0)
        {
            //Двигаем поближе к центру
            newPosition = Vector3.MoveTowards(transform.position, GetTargetPosition(), parameters_Camera.Speed * Mathf.Abs(delta));
        }
        else
        {
            //Двигаем против центра
            newPosition = GetNewPositionTowardsDirection(GetTargetPosition(), delta);
        }

        // Clamping keeps the result inside the height band and radius, and LookAtCenter then
        // re-aims the yaw only.
        transform.position = parameters_Camera.ClampPosition(newPosition);
        LookAtCenter();
    }

    private Vector3 GetNewPositionTowardsDirection(Vector3 targetPosition, float delta)
    {
        // delta is negative here, and Vector3.MoveTowards with a negative step moves away from the
        // target; at the target itself there is no direction, so the camera backs off along its
        // view instead.
        if (transform.position == targetPosition)
        {
            return transform.position + transform.forward * parameters_Camera.Speed * delta;
        }
        else
        {
            return Vector3.MoveTowards(transform.position, targetPosition, parameters_Camera.Speed * delta);
        }
    }

    public void MoveCameraAroundTheCenter(bool toRight, float increasedSpeed = 1)
    {
        if (isReturningToInitialRotation)
        {
            return;
        }

        // toRight negates the angle and increasedSpeed scales it, so the default step is Speed,
        // 0.5 degrees.
        float angle = toRight ? -parameters_Camera.Speed * increasedSpeed : parameters_Camera.Speed * increasedSpeed;
        Vector3 initialPosition = transform.position;

        //Вращаем камеру вокруг центра
        transform.RotateAround(GetTargetPosition(), Vector3.up, angle);
        // Clamping can pull the camera toward the centre, so LookAtCenter re-aims it before the
        // second orbit step.
        transform.position = parameters_Camera.ClampPosition(transform.position); //Лимитируем позицию

        if (transform.position != initialPosition) //Если передвинулась позиция из за лимита то подвинем ее так чтобы смотреть на центр
        {
            LookAtCenter();
        }

        // A second orbit by the same angle follows, so each call turns the camera by twice the
        // angle, 1 degree at defaults, and ends facing the centre.
        transform.RotateAround(GetTargetPosition(), Vector3.up, angle);
        LookAtCenter();
    }

    public void MoveCameraUpDown(bool toUp, float increasedSpeed = 1)
    {
        if (isReturningToInitialRotation)
        {
            return;
        }

        // The height is clamped to the current min and max y.
        float distance = toUp ? parameters_Camera.UpDownSpeed * increasedSpeed : -parameters_Camera.UpDownSpeed * increasedSpeed;
        // At defaults each call moves the camera 0.03 units.
        transform.position = parameters_Camera.ClampPosition(transform.position + new Vector3(0, distance, 0));
    }

    public void MoveCameraForwardBackward(float delta)
    {
        if (isReturningToInitialRotation)
        {
            return;
        }

        // The step is delta × 10 × Speed along the view direction, so a pitched camera also
        // changes height before clamping.
        transform.position = parameters_Camera.ClampPosition(transform.position + transform.forward * parameters_Camera.Speed * delta * 10);
    }

    public void MoveCameraLeftRight(float delta)
    {
        if (isReturningToInitialRotation)
        {
            return;
        }

        transform.position = parameters_Camera.ClampPosition(transform.position + transform.right * parameters_Camera.Speed * delta * 10);

    }

    private Vector3 GetTargetPosition()
    {
        return new Vector3(parameters_Camera.CenterOfTheScene.x, transform.position.y, parameters_Camera.CenterOfTheScene.z);
    }

    private void LookAtCenter()
    {
        Vector3 directionToCenter = (GetTargetPosition() - transform.position).normalized;
        // The y part is already zero because the target shares the camera's height; only yaw is
        // taken from lookRotation, while pitch and roll are kept.
        directionToCenter.y = 0;
        Quaternion lookRotation = Quaternion.LookRotation(directionToCenter);
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, lookRotation.eulerAngles.y, transform.rotation.eulerAngles.z);
    }

    public void RotateCamera(Manager_Input.MouseDirection direction)
    {
        if (isReturningToInitialRotation)
        {
            return;
        }

        Vector3 rotationDelta = Vector3.zero;

        switch (direction)
        {
            case Manager_Input.MouseDirection.Left:
                rotationDelta = new Vector3(0, -parameters_Camera.FreeRotationSpeed, 0);
                break;
            case Manager_Input.MouseDirection.Right:
                rotationDelta = new Vector3(0, parameters_Camera.FreeRotationSpeed, 0);
                break;
            case Manager_Input.MouseDirection.Up:
                rotationDelta = new Vector3(-parameters_Camera.FreeRotationSpeed, 0, 0);
                break;
            case Manager_Input.MouseDirection.Down:
                rotationDelta = new Vector3(parameters_Camera.FreeRotationSpeed, 0, 0);
                break;
        }

        // eulerAngles reports 0 to 360, so a slight upward pitch reads as 350; shifting it to -10
        // lets the -80 to 80 clamp work, and 275 becomes -85 and is clamped to -80.
        Vector3 eulerAngles = transform.eulerAngles + rotationDelta;
        eulerAngles.x = (eulerAngles.x > 180) ? eulerAngles.x - 360 : eulerAngles.x; //Приводим угол к диапазону от -180 до 180
        Vector3 clampedRotation = parameters_Camera.ClampRotation(eulerAngles);
        transform.eulerAngles = clampedRotation;
    }

    private void OnDestroy()
    {
        Manager_LevelItems.OnLevelReady -= CorrectionsForExactLevel;
    }
}
