/*
 * State machine holding the current GameState. Init registers the singleton and schedules the
 * default state. It then follows the held-item component's event: true switches to the
 * item-holding state and false switches back to default. Every switch takes effect one frame
 * later, and Update forwards each frame to whichever state is current.
 */
using System;
using System.Collections;
using UnityEngine;

public class Manager_States : MonoBehaviour
{
    [SerializeField]
    private DefaultGameState defaultGameState;
    [SerializeField]
    private HasActiveItemState hasActiveItemState;
    [SerializeField]
    private ItemsSelector_Manipulations itemsSelector_Manipulations;
    [SerializeField]
    private CurrentItem_Manipulations currentItem_Manipulations;
    private GameState currentState;
    /// <summary>
    /// Kept in a field so OnDestroy can unsubscribe the same delegate instance.
    /// </summary>
    private System.Action<bool> onActiveItemStateChanged;

    public bool IsDefault => currentState is DefaultGameState;

    public static System.Action<GameState> OnStateChanged;
    public GameState CurrentState => currentState;
    public static Manager_States Instance { get; private set; }

    public void Init()
    {
        Instance = this;
        SetState(defaultGameState);
        onActiveItemStateChanged = (isActive) =>
        {
            if (isActive == true)
            {
                SetState(hasActiveItemState);
            }
            else
            {
                SetState(defaultGameState);
            }
        };
        currentItem_Manipulations.OnActiveItemStateChanged += onActiveItemStateChanged;
    }

    private void Update()
    {
        // The current state stays null until the first delayed switch completes, so no state runs
        // on the frame Init is called.
        currentState?.Handle(this);
    }
    void OnDestroy()
    {
        currentItem_Manipulations.OnActiveItemStateChanged -= onActiveItemStateChanged;
    }

    public void SetState(GameState state)
    {
        // The switch waits a frame. Both states subscribe to the same left-click event, so a click
        // that picks up an item is therefore not also handled as a placement by HasActiveItemState
        // within that same event.
        StartCoroutine(ChangeStateAfterFrame(state));
    }
    IEnumerator ChangeStateAfterFrame(GameState state)
    {
        yield return null;
        currentState = state;
        // Listeners are told about the new state only after it has become current.
        OnStateChanged?.Invoke(state);
    }
}
