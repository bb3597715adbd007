using UnityEngine;

/// <summary>
/// Has no behaviour of its own; Start and Update are empty.
/// </summary>
public class forballs : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
