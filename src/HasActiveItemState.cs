/*
 * Game state that is active while an item is being carried. Each frame Handle moves the held item.
 * Input events place it, rotate it, delete it, or swap it with the wheel for another item in the
 * same subcategory. Every handler except delete acts only when Manager_States reports this as the
 * current state.
 */
using UnityEngine;

public class HasActiveItemState : GameState
{
    [SerializeField] private ItemsSelector_Manipulations itemsManipulationsManager;
    private CurrentItem_Manipulations currentItemManagement;

    /// <summary>
    /// Static, so the throttle is shared by every instance of this state.
    /// </summary>
    static float LastTimeItemChanged { get; set; }
    /// <summary>
    /// Minimum seconds between wheel-driven swaps; at 0.1 a fast scroll changes the item at most
    /// ten times per second.
    /// </summary>
    float timeBetweenPossibleItemChanging = 0.1f;
    /// <summary>
    /// Guards against re-entering the swap handler while a swap is running.
    /// </summary>
    bool isHandlingItemChange = false;

    private void Awake()
    {
        // Reads CurrentItem_Manipulations from the serialized selector once, so the selector must
        // be assigned before Awake.
        currentItemManagement = itemsManipulationsManager.CurrentItem_Manipulations;
        Manager_Input.OnLeftMouseButtonDown += HandleLeftMouseButtonDown;
        Manager_Input.OnInstant45DegreeItemRotation += HandleRightMouseButtonDown;
        Manager_Input.OnQKeyPressed += HandleQKeyPressed;
        Manager_Input.OnEKeyPressed += HandleEKeyPressed;
        Manager_Input.OnDeleteButtonPressed += DestroyCurrentItem;
        Manager_Input.OnScrollingWithMouseWheel += HandleChangeItemInThisSubcategory;
    }

    private void HandleChangeItemInThisSubcategory(float delta)
    {
        if (isHandlingItemChange)
        {
            return;
        }
        isHandlingItemChange = true;
        if (Manager_States.Instance.CurrentState == this)
        {
            // Final items are never swapped; only the guard flag is reset before returning.
            if (currentItemManagement.MovingItem.FinalItem)
            {
                isHandlingItemChange = false;
                return;
            }
            // Example: a change at 3.00 s ignores wheel events until 3.10 s.
            if (Time.time - LastTimeItemChanged < timeBetweenPossibleItemChanging)
            {
                isHandlingItemChange = false;
                return;
            }
            LastTimeItemChanged = Time.time;
            itemsManipulationsManager.ChangeActiveItemInThisSubcategory(delta);
        }
        // Reset on every path so that later wheel events are not locked out.
        isHandlingItemChange = false;

    }

    public override void Handle(Manager_States gameStateManager)
    {
        currentItemManagement.TryToMoveActiveItem();
    }

    private void HandleLeftMouseButtonDown()
    {
        if (Manager_States.Instance.CurrentState == this)
        {
            currentItemManagement.TryToPlaceItem();
        }
    }

    private void HandleRightMouseButtonDown()
    {

        if (Manager_States.Instance.CurrentState == this)
        {
            // Sound index 0 plays with the 45-degree turn. Q and E pass -1 and +1 to the same
            // method without a sound.
            currentItemManagement.MovingItem.ItemMovementManager.Rotate(45f);
            SoundManager.Instance.PlaySound(0);
        }
    }

    private void HandleQKeyPressed()
    {
        if (Manager_States.Instance.CurrentState == this)
        {
            currentItemManagement.MovingItem.ItemMovementManager.Rotate(-1f);
        }

    }

    private void HandleEKeyPressed()
    {
        if (Manager_States.Instance.CurrentState == this)
        {
            currentItemManagement.MovingItem.ItemMovementManager.Rotate(+1f);
        }
    }


    /// <summary>
    /// Unlike the other handlers, this one forwards the delete without checking the current state.
    /// </summary>
    private void DestroyCurrentItem()
    {
        itemsManipulationsManager.DestroyCurrentItem();
    }

    public void OnDestroy()
    {
        Manager_Input.OnLeftMouseButtonDown -= HandleLeftMouseButtonDown;
        Manager_Input.OnInstant45DegreeItemRotation -= HandleRightMouseButtonDown;
        Manager_Input.OnQKeyPressed -= HandleQKeyPressed;
        Manager_Input.OnEKeyPressed -= HandleEKeyPressed;
        Manager_Input.OnDeleteButtonPressed -= DestroyCurrentItem;
        Manager_Input.OnScrollingWithMouseWheel -= HandleChangeItemInThisSubcategory;
    }
}
