using UnityEngine;

public class camera : MonoBehaviour
{
    public Transform player;
    public bool orbiting;
    void LateUpdate()
    {
        Vector3 desiredPosition = player.transform.position;
        // LateUpdate puts the main camera on the player after this frame's movement.
        Camera.main.transform.position = desiredPosition;
    }

    private void Update()
    {
        if (orbiting)
        {
            // Turns 5 degrees per frame, so the orbit speed follows the frame rate.
            transform.RotateAround(player.transform.position, Vector3.up, 5f);
        }
    }

    public void StartOrbit()
    {
        orbiting = true;
    }
}
