/*
 * Prepares an item's hierarchy for trigger-based contact detection. Each GameObject in it that has
 * a collider gets that collider made a trigger and recorded. It also gets a kinematic,
 * gravity-free Rigidbody and a PartColliderHandler tied to the item's collision manager. The
 * recorded list lets ItemCollisionsManager ignore contacts between the item's own parts.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPhysicsManager : MonoBehaviour
{
    public List<Collider> ItemAndItsChildsColliders { get; private set; } = new List<Collider>();
    private ItemCollisionsManager itemCollisionsManager;

    public void Init(ItemCollisionsManager manager, bool isCarpet)
    {
        itemCollisionsManager = manager;
        AddPhysicComponentsForTheWholeObject(gameObject, isCarpet);
    }

    private void AddPhysicComponentsForTheWholeObject(GameObject gameObject,bool isCarpet)
    {
        // GetComponent returns only the first collider on a GameObject, so only that one is
        // handled per object.
        Collider existingCollider = gameObject.GetComponent<Collider>();
        if (existingCollider != null)
        {
            AddColliderToTheListAndTurnOnTheTrigger(existingCollider);
            AddRigidbodyToThisCollider(gameObject, isCarpet);
        }

        foreach (Transform child in gameObject.transform)
        {
            AddPhysicComponentsForTheWholeObject(child.gameObject, isCarpet);
        }
    }

    private void AddColliderToTheListAndTurnOnTheTrigger(Collider existingCollider)
    {
        existingCollider.isTrigger = true;
        ItemAndItsChildsColliders.Add(existingCollider);
    }

    private void AddRigidbodyToThisCollider(GameObject gameObject, bool isCarpet)
    {
        Rigidbody rigidbody = gameObject.AddComponent<Rigidbody>();

        // Kinematic and without gravity, the body only enables trigger events and is not moved by
        // physics.
        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;
        gameObject.AddComponent<PartColliderHandler>().Initiate(itemCollisionsManager, isCarpet);
    }
}
