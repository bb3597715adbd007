using UnityEngine;

public class spiner : MonoBehaviour
{
    public float x, y, z;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates x, y, z degrees every frame, so speed depends on frame rate.
        transform.Rotate(x, y, z);
    }
}
