using UnityEngine;

/// <summary>
/// Only toggled on and off by the level states.
/// </summary>
public class FinalItemHighlight : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
