/*
 * Polls Unity input once per frame and republishes it as static events, so other components
 * subscribe to actions instead of reading devices. Update handles the scroll wheel and W/S, the
 * mouse near a screen edge and A/D, key presses, mouse buttons and middle-button dragging. It then
 * stores the mouse position so the next frame can compute a drag delta.
 */
using UnityEngine;
using System;

public class Manager_Input : MonoBehaviour
{
    #region Fields

    [SerializeField] private Movement_Camera movement_Camera;

    /// <summary>
    /// Mouse position from the previous frame, used to compute the middle-button drag delta.
    /// </summary>
    private Vector2 lastMousePosition;

    /// <summary>
    /// Edge band in pixels: the mouse counts as near a border within 1.5 pixels of it.
    /// </summary>
    private float distanceToBorder = 1.5f;

    public static Action<MouseDirection> OnMouseNearBorder;
    public static Action<float> OnScrollingWithMouseWheel;
    public static Action<float> OnScrollingWithWandSbuttons;
    public static Action<float> OnScrollingWithAandDbuttons;
    public static Action<Vector2> OnMovingMouseWithMiddleButtonPressed;

    public static Action OnCopyButtonPressed;
    public static Action OnInstant45DegreeItemRotation;
    public static Action OnDeleteButtonPressed;
    public static Action OnLeftMouseButtonDown;
    public static Action OnFKeyPressed;
    public static Action OnQKeyPressed;
    public static Action OnEKeyPressed;
    public static Action OnUKeyPressed;
    public static Action OnLKeyPressed;
    public static Action onNKeyPressed;
    public static Action onESCKeyPressed;
    public static Action onAKeyPressed;
    public static Action onDKeyPressed;
    #endregion

    private void Start()
    {
        
        // Seeding here keeps the first frame's drag delta from being measured against the origin.
        lastMousePosition = Input.mousePosition;
    }

    private void Update()
    {
        float scrollDelta = Input.GetAxis("Mouse ScrollWheel");
        Vector3 mousePosition = Input.mousePosition;

        ProcessScrollSignals(scrollDelta);
        ProcessMousePositionRelativeToBorder(mousePosition);
        ProcessKeyboardInput();
        ProcessMouseButtonInput();
        ProcessMovingMouseWithMiddleButtonPressed();

        // Stored after all processing so that each frame's drag delta compares against the
        // previous frame.
        lastMousePosition = Input.mousePosition;
    }

    private void ProcessMovingMouseWithMiddleButtonPressed()
    {
        if (Input.GetMouseButton(2))
        {
            Vector2 currentMousePosition = Input.mousePosition;
            // For example, moving from (100, 50) to (103, 48) gives a delta of (3, -2).
            Vector2 mouseMovement = new Vector2(currentMousePosition.x - lastMousePosition.x, currentMousePosition.y - lastMousePosition.y);
            // A held middle button without movement raises nothing.
            if (mouseMovement == Vector2.zero)
            {
                return;
            }
            OnMovingMouseWithMiddleButtonPressed(mouseMovement);
        }
    }

    private void ProcessScrollSignals(float scrollDelta)
    {
        if (scrollDelta != 0)
        {
            OnScrollingWithMouseWheel?.Invoke(scrollDelta);
        }

        // W wins if both W and S are held; each held frame sends a fixed step of 0.01 regardless
        // of frame time.
        if (Input.GetKey(KeyCode.W))
        {
            OnScrollingWithWandSbuttons?.Invoke(0.01f);
        }
        else if (Input.GetKey(KeyCode.S))
        {
            OnScrollingWithWandSbuttons?.Invoke(-0.01f);
        }
    }

    private void ProcessMousePositionRelativeToBorder(Vector3 mousePosition)
    {
        // The else-if chain reports at most one direction per frame, and left/right are checked
        // before down/up, so a corner such as (0, 0) reports only Left.
        if (mousePosition.x <= distanceToBorder)
        {
            OnMouseNearBorder?.Invoke(MouseDirection.Left);
        }
        else if (mousePosition.x >= Screen.width - distanceToBorder)
        {
            OnMouseNearBorder?.Invoke(MouseDirection.Right);
        }
        else if (mousePosition.y <= distanceToBorder)
        {
            OnMouseNearBorder?.Invoke(MouseDirection.Down);
        }
        else if (mousePosition.y >= Screen.height - distanceToBorder)
        {
            OnMouseNearBorder?.Invoke(MouseDirection.Up);
        }

        // A wins over D; A sends +0.01 and D sends -0.01 for each frame held.
        if (Input.GetKey(KeyCode.A))
        {

            OnScrollingWithAandDbuttons?.Invoke(0.01f);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            OnScrollingWithAandDbuttons?.Invoke(-0.01f);
        }
    }

    /// <summary>
    /// C, X, F, U, L and Escape fire once per press; Q and E fire every frame the key is held.
    /// </summary>
    private void ProcessKeyboardInput()
    {
        CheckSingleKeyPress(KeyCode.C, OnCopyButtonPressed);
        CheckSingleKeyPress(KeyCode.X, OnDeleteButtonPressed);
        CheckSingleKeyPress(KeyCode.F, OnFKeyPressed);
        CheckSingleKeyPress(KeyCode.U, OnUKeyPressed);
        CheckSingleKeyPress(KeyCode.L, OnLKeyPressed);
        CheckSingleKeyPress(KeyCode.Escape, onESCKeyPressed);

        CheckContinuousKeyPress(KeyCode.Q, OnQKeyPressed);
        CheckContinuousKeyPress(KeyCode.E, OnEKeyPressed);
    }

    private void CheckSingleKeyPress(KeyCode key, Action action)
    {
        // GetKeyDown is true only in the frame the key goes down, so holding the key fires once.
        if (Input.GetKeyDown(key))
        {
            action?.Invoke();
        }
    }

    private void CheckContinuousKeyPress(KeyCode key, Action action)
    {
        // GetKey is true for every frame the key is held, so the action repeats each frame.
        if (Input.GetKey(key))
        {
            action?.Invoke();
        }
    }

    private void ProcessMouseButtonInput()
    {
        // Button 1 (right) triggers the 45-degree rotation and button 0 (left) the left-click
        // event.
        if (Input.GetMouseButtonDown(1))
        {
            OnInstant45DegreeItemRotation?.Invoke();
        }

        if (Input.GetMouseButtonDown(0))
        {
            OnLeftMouseButtonDown?.Invoke();
        }
    }

    public enum MouseDirection { Left, Right, Up, Down }
}
