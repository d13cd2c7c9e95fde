using UnityEngine;

/// <summary>
/// Holds no state or behaviour yet, and Start and Update are empty.
/// </summary>
public class Player : MonoBehaviour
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
