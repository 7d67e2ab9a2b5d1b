/*
 * Base for game states; Manager_States calls Handle on the current state once per frame.
 */
using UnityEngine;

public abstract class GameState : MonoBehaviour
{
    public abstract void Handle(Manager_States gameManager);
}
