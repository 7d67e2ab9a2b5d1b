/*
 * Drifts the object along its local right at three units per second; once past world x 650 it
 * jumps to x -650, keeping y and z.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour
{
    private float speed = 3f;
    private float distance = 650f;
    private float direction = 1f;

    private void Update()
    {
        transform.Translate(Vector3.right * speed * direction * Time.deltaTime);

        if (transform.position.x > distance)
        {
            transform.position = new Vector3(-distance, transform.position.y, transform.position.z);
        }
    }
}
