using UnityEngine;

public class ItemMovementManager : MonoBehaviour
{
    public void Init()
    {
        
    }

    public void Move(Vector3 newPosition)
    {
        transform.position = newPosition;
    }
    
    /// <summary>
    /// Turns around the world Y axis by the given degrees, relative to the current rotation.
    /// </summary>
    public void Rotate(float degrees)
    {
        transform.Rotate(0, degrees, 0);
    }
}
