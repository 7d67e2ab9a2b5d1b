/*
 * Shows or hides a help window panel and, while help is on, switches which help page is visible
 * for the current game state and camera mode. It listens to Manager_States.OnStateChanged and
 * Manager_Camera.OnCameraModeChanged from Awake until OnDestroy. InitiateState sets the flag
 * without notifying anyone. ChangeState sets the flag and then broadcasts it through the static
 * OnHelpStateChanged.
 */
using System;
using UnityEngine;

public class HelpManager : MonoBehaviour
{
    [SerializeField] private GameObject helpWindows;
    [SerializeField] private GameObject defaultGameStateHelp;
    [SerializeField] private GameObject hasActiveItemStateHelp;
    [SerializeField] private GameObject casualCameraModeHelp;
    [SerializeField] private GameObject freeCameraModeHelp;

    public static Action<bool> OnHelpStateChanged;
    private bool isPlayerNeedHelp = true;
    public bool IsPlayerNeedHelp
    {
        get => isPlayerNeedHelp;
        set => isPlayerNeedHelp = value;
    }

    private void Awake()
    {
        Manager_States.OnStateChanged += HandleStateChanged;
        Manager_Camera.OnCameraModeChanged += HandleCameraModeChanged;
    }

    public void InitiateState(bool state)
    {
        // Sets help on or off without raising OnHelpStateChanged.
        SetState(state);
    }

    public void ChangeState(bool state)
    {
        SetState(state);
        // Raised after SetState, so subscribers receive the value that was just stored.
        OnHelpStateChanged?.Invoke(isPlayerNeedHelp);
    }

    private void SetState(bool state)
    {
        IsPlayerNeedHelp = state;
        if (IsPlayerNeedHelp)
        {
            helpWindows.SetActive(true);
        }
        else
        {
            helpWindows.SetActive(false);
        }
    }

    private void HandleStateChanged(GameState state)
    {
        // While help is off, page switches are skipped, so when help is turned back on the visible
        // pages are those from the last change seen while it was on.
        if (!IsPlayerNeedHelp)
        {
            return;
        }

        // Any other state type leaves both pages as they are.
        if (state is DefaultGameState)
        {
            defaultGameStateHelp.SetActive(true);
            hasActiveItemStateHelp.SetActive(false);
        }
        else if (state is HasActiveItemState)
        {
            hasActiveItemStateHelp.SetActive(true);
            defaultGameStateHelp.SetActive(false);
        }
    }

    private void HandleCameraModeChanged(ICameraMode cameraMode)
    {
        if (!IsPlayerNeedHelp)
        {
            return;
        }

        // Any other camera mode leaves both camera help pages unchanged.
        if (cameraMode is CasualMode_Camera)
        {
            casualCameraModeHelp.SetActive(true);
            freeCameraModeHelp.SetActive(false);
        }
        else if (cameraMode is FreeMode_Camera)
        {
            freeCameraModeHelp.SetActive(true);
            casualCameraModeHelp.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        Manager_States.OnStateChanged -= HandleStateChanged;
        Manager_Camera.OnCameraModeChanged -= HandleCameraModeChanged;
    }
}
