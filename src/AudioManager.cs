/*
 * Keeps one AudioManager across scenes and gives each configured Sound its own AudioSource on this
 * GameObject, routed to the shared mixer group. Play and Pause find a Sound by name, re-randomize
 * its volume and pitch around the set values, then start or pause that source.
 */
using UnityEngine;
using System;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioMixerGroup mixerGroup;
    public Sound[] sounds;
    private void Awake()
    {
        // Only the first instance becomes instance and survives scene loads; any later one
        // destroys its own GameObject.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        foreach(Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
            // Every source goes to the manager's mixerGroup; Sound.mixerGroup is not read here.
            s.source.outputAudioMixerGroup = mixerGroup;
        }
        }

    void Start()
    {
    }

    public void Play(string sound)
    {
        // Array.Find returns the first Sound whose name matches exactly, or null.
        Sound s = Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
            // Variance is a fraction centered on 1. Volume .75 with variance .1 gives a multiplier
            // between 0.95 and 1.05, so a volume from 0.7125 to 0.7875.
            s.source.volume = s.volume * (1 + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
            s.source.pitch = s.pitch * (1 + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));

            s.source.Play();
    }
    public void Pause(string sound)
    {
        Sound s = Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
            s.source.volume = s.volume * (1 + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
            s.source.pitch = s.pitch * (1 + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));

            s.source.Pause();
    }
}

[Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public bool loop;
    public AudioMixerGroup mixerGroup;
    [Range(0f, 1f)]
    public float volume = .75f;
    [Range(0f, 1f)]
    public float volumeVariance = .1f;

    [Range(.1f, 3f)]
    public float pitch = 1f;
    [Range(0f, 1f)]
    public float pitchVariance = .1f;

    [HideInInspector]
    public AudioSource source;
}
