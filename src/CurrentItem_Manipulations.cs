/*
 * Keeps track of the item the player is carrying and moves it each time TryToMoveActiveItem is
 * called. When the mouse ray hits a surface, the item goes to the hit point, gets its normal
 * colours back and, if it is a wall-type item, turns to face that wall. With no hit, it follows
 * the mouse projected into the world and is tinted yellow. Setting MovingItem raises
 * OnActiveItemStateChanged, and TryToPlaceItem hands the item to Installation_Manipulations and
 * then clears it.
 */
using UnityEngine;
using System;

public class CurrentItem_Manipulations : MonoBehaviour
{
    #region Fields

    [SerializeField] private MouseCast_Camera mouseCastManager;
    [SerializeField] private Installation_Manipulations installationManager;

    private Item movingItem;
    /// <summary>
    /// True while the carried item shows its normal colours; the visuals are called only when this
    /// flag flips, so repeated frames without a surface tint the item just once.
    /// </summary>
    private bool isItemHasPossibleSurface = true;
    public Action<bool> OnActiveItemStateChanged;
    #endregion

    #region Properties

    public Item MovingItem
    {
        get { return movingItem; }
        set
        {
            // Assigning the item already held, including null over null, returns here, so neither
            // the event nor the pick-up sound fires twice.
            if (value == movingItem)
            {
                return;
            }

            movingItem = value;
            if(value != null)
            {
                OnActiveItemStateChanged?.Invoke(true);
                SoundManager.Instance.PlaySound((int)SoundEvents.PickUpItem);
            }
            else
            {
                OnActiveItemStateChanged?.Invoke(false);
            }
        }
    }

    #endregion

    public void Init()
    {
        
    }

    public void TryToPlaceItem()
    {
        // Placement needs both a surface under the mouse and a carried item; if either is missing,
        // nothing happens.
        if ((mouseCastManager.CurrentSurface != null) && (MovingItem != null))
        {
            // A blocked item is not installed and stays carried.
            if(MovingItem.ItemBlocksManager.IsBlocked)
            {
                return;
            }

            installationManager.ItemInstallManually(MovingItem, mouseCastManager.CurrentSurface);
            // Clearing after installation raises OnActiveItemStateChanged(false).
            MovingItem = null;
        }
    }

    public void TryToMoveActiveItem()
    {
        if (MovingItem == null)
        {
            return;
        }

        // With no surface point, the item floats at the mouse position in free space and is marked
        // yellow.
        if (!mouseCastManager.MouseSurfacePoint.HasValue)
        {
            UpKeepYellowItem();
            return;
        }

        ShowItemColorsNormalIfYellow();
        MoveItem(mouseCastManager.MouseSurfacePoint.Value);
        RotateItemIfWall();//Rotates to face wall
    }

    private void UpKeepYellowItem()
    {
        MoveItemToMousePositionInWorld();
        ChangeItemColorIfItIsntYellow();
    }

    private void MoveItemToMousePositionInWorld()
    {
        Vector3 mouseWorldPosition = MouseToWorldPosition();
        MoveItem(mouseWorldPosition);
    }

    private Vector3 MouseToWorldPosition()
    {
        Vector3 cameraPosition = Camera.main.transform.position;
        Vector3 mouseScreenPosition = Input.mousePosition;

        // The camera's y coordinate is used as the distance from the camera for the
        // screen-to-world conversion, so a camera at height 10 puts the point 10 units in front of
        // it.
        return Camera.main.ScreenToWorldPoint(new Vector3(mouseScreenPosition.x, mouseScreenPosition.y, cameraPosition.y));
    }

    private void ChangeItemColorIfItIsntYellow()
    {
        if (isItemHasPossibleSurface == true)
        {
            MovingItem.ItemVisualsManager.MakeYellowOrRestoreAllChosenItems(true);
            isItemHasPossibleSurface = false;
        }
    }
    private void ShowItemColorsNormalIfYellow()
    {
        if (isItemHasPossibleSurface == false)
        {
            MovingItem.ItemVisualsManager.MakeYellowOrRestoreAllChosenItems(false);
            isItemHasPossibleSurface = true;
        }
    }
    private void MoveItem(Vector3 pointToMove)
    {
        MovingItem.ItemMovementManager.Move(pointToMove);
    }

    private void RotateItemIfWall()
    {
        // Only Wall-type items are rotated; every other type keeps its current rotation.
        if (MovingItem.ItemSpecifications.GetItemType() != ItemSpecifications.ItemType.Wall)
        {
            return;
        }

        Wall wallToRotateTo = mouseCastManager.CurrentSurface as Wall;

        // A wall item over a surface that is not a Wall, such as another item, is not rotated.
        if (wallToRotateTo == null)
        {
            return;
        }

        wallToRotateTo.RotateItemToFaceWall(MovingItem);
    }
}
