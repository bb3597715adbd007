// Stand-in for the Unity engine's value types, statics and built-in components that the scripts
// use (a host, not rebuilt): math, time, input set by the host, PlayerPrefs kept in a file,
// scenes, UI, audio, animation, mesh and physics placeholders, and the device's vibration.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public float sqrMagnitude => Dot(this, this);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a - b).sqrMagnitude);
        public static Vector3 Project(Vector3 vector, Vector3 onNormal) => onNormal * (Dot(vector, onNormal) / Dot(onNormal, onNormal));
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        Quaternion(Vector3 v, float w) { x = v.x; y = v.y; z = v.z; this.w = w; }
        public static Quaternion identity => new Quaternion(default, 1);

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Mathf.Deg2Rad / 2;
            return new Quaternion(axis * (float)(Math.Sin(half) / Math.Sqrt(axis.sqrMagnitude)), (float)Math.Cos(half));
        }

        // Z first, then X, then Y, as the engine applies Euler angles.
        internal static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            Vector3 u = new Vector3(a.x, a.y, a.z), v = new Vector3(b.x, b.y, b.z);
            return new Quaternion(v * a.w + u * b.w + Vector3.Cross(u, v), a.w * b.w - Vector3.Dot(u, v));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// NextDouble is always below 1, so max is never returned, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Time
    {
        public static float deltaTime, smoothDeltaTime;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    /// <summary>Touch state that the host sets: held button, sideways drag and pointer position.</summary>
    public static class Input
    {
        public static bool held;
        public static float dragX;
        public static Vector3 mousePosition;
        /// <summary>
        /// The button index is ignored, so every button reads as held.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        /// <summary>
        /// Any other axis name gives 0, whereas Unity throws for an axis that is not set up in its
        /// input manager.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? dragX : 0;
    }

    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

        static Dictionary<string, int> Load() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Load().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => File.Delete(file);
    }

    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
            Debug.Log("Vibrate");
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This ignores whether the camera is enabled, which Unity's Camera.main checks.
        /// </summary>
        public static Camera main => EngineHost.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.live)?.GetComponent<Camera>();
    }

    /// <summary>Records each trigger and state it is told.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> told = new List<string>();
        public void SetTrigger(string name) => told.Add(name);
        public void Play(string stateName, int layer, float normalizedTime) => told.Add(stateName);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float volume = 1, pitch = 1;
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class AudioClip : Object { }
    public class Material : Object { }
    public class MeshRenderer : Component { public Material material; }
    public class Rigidbody : Component { }
    public class Collider : Component { }
    public class SphereCollider : Collider { }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];
        public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
        public void RecalculateBounds() { }
    }

    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineHost.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = EngineHost.activeScene };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { public UnityEvent onClick = new UnityEvent(); }
    public class Text : Behaviour { public string text; }

    public class Slider : Behaviour
    {
        float current;
        /// <summary>
        /// maxValue starts at 0, unlike Unity's default of 1, so value clamps to 0 until maxValue
        /// is set. This stub has no minValue, and setting value raises no onValueChanged.
        /// </summary>
        public float maxValue;
        public float value { get => current; set => current = Mathf.Clamp(value, 0, maxValue); }
    }
}
