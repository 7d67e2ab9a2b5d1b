/*
 * Idle game state that routes input and UI events to item selection while no item is held. Each
 * handler stays subscribed for the object's whole life but returns unless Manager_States reports
 * this as the current state, so the state machine decides which state reacts. A subcategory or
 * final-item click creates a new item, a left click tries to pick up a placed item, the wheel goes
 * to the camera, and the copy key duplicates the highlighted item.
 */
using System;
using UnityEngine;

public class DefaultGameState : GameState
{
    [SerializeField] private ItemsSelector_Manipulations itemsSelector_Manipulations;
    private Manager_Camera manager_Camera;

    public static Action<float> OnMouseWheelScrollDuringDefaultState;

  

    private void Awake()
    {
        // A main camera carrying Manager_Camera must exist when Awake runs.
        manager_Camera = Camera.main.gameObject.GetComponent<Manager_Camera>();
        SubCategoryButton_UI.OnSubCategoryButtonClicked += HandleSubCategoryButtonClicked;
        FinalItemButton.OnFinalItemButtonClicked += HandleFinalItemButtonClicked;
        Manager_Input.OnLeftMouseButtonDown += HandleLeftMouseButtonDown;
        Manager_Input.OnScrollingWithMouseWheel += HandleScroll;
        Manager_Input.OnCopyButtonPressed += HandleCopyButtonPressed;
    }

    void HandleCopyButtonPressed()
    {
        if (Manager_States.Instance.CurrentState != this)
        {
            return;
        }
        itemsSelector_Manipulations.TryToCopyHighlightedItem();
    }

    private void HandleScroll(float delta)
    {
        if (Manager_States.Instance.CurrentState != this)
        {
            return;
        }
        manager_Camera.OnScrollTheMouseWheelDuringDefaultState(delta);
    }

    private void HandleFinalItemButtonClicked()
    {
        if (Manager_States.Instance.CurrentState != this)
        {
            return;
        }
        Item item = PrefabsManager_SceneData.Instance.GetFinalItem();
        itemsSelector_Manipulations.NewItemFromUI(item);
    }

    private void HandleSubCategoryButtonClicked(int subCategoryIndex)
    {

        if (Manager_States.Instance.CurrentState != this)
        {
            return;
        }
        // Picks one item at random from the clicked subcategory's pool.
        Item item = PrefabsManager_SceneData.Instance.GetRandomItemFromSubcategory(subCategoryIndex);

        itemsSelector_Manipulations.NewItemFromUI(item);
    }

    private void HandleLeftMouseButtonDown()
    {

        if (Manager_States.Instance.CurrentState != this)
        {
            return;
        }

        itemsSelector_Manipulations.TryToPickUpItemFromSurface();
    }
    private void HandleRotateRightButton()
    {

    }


    /// <summary>
    /// There is no per-frame work in this state; everything happens through the event handlers.
    /// </summary>
    public override void Handle(Manager_States gameStateManager)
    {
    }

    /// <summary>
    /// Removes exactly the five subscriptions made in Awake, so a destroyed state no longer
    /// receives the static events.
    /// </summary>
    public void OnDestroy()
    {
        SubCategoryButton_UI.OnSubCategoryButtonClicked -= HandleSubCategoryButtonClicked;
        Manager_Input.OnLeftMouseButtonDown -= HandleLeftMouseButtonDown;
        Manager_Input.OnScrollingWithMouseWheel -= HandleScroll;
        Manager_Input.OnCopyButtonPressed -= HandleCopyButtonPressed;
        FinalItemButton.OnFinalItemButtonClicked -= HandleFinalItemButtonClicked;
    }
}
