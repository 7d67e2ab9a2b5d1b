/*
 * Switches the layer of every collider under the item between Ignore Raycast and a placed layer,
 * which is Carpet for carpet items and Default otherwise. The collider list is gathered once in
 * Init, and the item starts on Ignore Raycast.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemIgnoreRaycastManager : MonoBehaviour
{
    [SerializeField] private ItemCollisionsManager itemCollisionsManager;
    List<Collider> colliders = new List<Collider>();
    
   public void Init()
    {
        // Colliders added under the item after Init are not in this list.
        colliders = GetComponentsInChildren<Collider>().ToList();
        SetAllCollidersToIgnoreRaycast();
    }

    public void SetAllCollidersToIgnoreRaycast()
    {
        foreach (Collider collider in colliders)
        {
            collider.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        }
    }
    
    public void SetAllCollidersToDefault()
    {
        foreach (Collider collider in colliders)
        {
            if (itemCollisionsManager.IsCarpet)
            {
                collider.gameObject.layer = LayerMask.NameToLayer("Carpet");
            }
            else
            {
                collider.gameObject.layer = LayerMask.NameToLayer("Default");
            }
        }
    }
}
