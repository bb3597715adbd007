/*
 * Shows a smoothed frame rate every frame and lets UI events restart a named state on one of two
 * animators.
 */
using UnityEngine;
using UnityEngine.UI;

public class SampleTargetsController : MonoBehaviour
{

    public Animator leftAnim;
    public Animator rightAnim;
    public Text framerate;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A smoothDeltaTime of 0.02 s shows "FPS: 50".
        framerate.text = "FPS: " + Mathf.RoundToInt(1f / Time.smoothDeltaTime);
    }

    public void PlayLeftAnimation(string stateName)
    {
        // Layer 0 at normalized time 0 restarts the state from its start, even when it is already
        // playing.
        leftAnim.Play(stateName, 0, 0f);
    }

    public void PlayRightAnimation(string stateName)
    {
        rightAnim.Play(stateName, 0, 0f);
    }
}
