/*
 * Pins the main camera to the player's position in every LateUpdate. Once StartOrbit is called, it
 * turns this object 5 degrees per frame around the player on the vertical axis.
 */
using UnityEngine;

public class camera : MonoBehaviour
{
    public Transform player;
    public bool orbiting;
    void LateUpdate()
    {
        Camera.main.transform.position = player.position;
    }

    private void Update()
    {
        if (orbiting)
        {
            transform.RotateAround(player.position, Vector3.up, 5f);
        }
    }

    public void StartOrbit()
    {
        orbiting = true;
    }
}
