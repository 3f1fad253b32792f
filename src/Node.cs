using UnityEngine;

/// <summary>
/// Has no behaviour of its own; Start is empty.
/// </summary>
public class Node : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
