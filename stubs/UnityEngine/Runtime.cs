// Stand-in for the rest of the Unity engine that the scripts call, not Unity's code: time, input
// (a device, so only its state is kept), PlayerPrefs in a text file, logging, and plain
// components that keep what is set on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every frame lasts one fixed step, so deltaTime is fixedDeltaTime times timeScale: 0.02 s at
    /// scale 1 and 0 while paused. In Unity, deltaTime outside FixedUpdate is the real frame time.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1, fixedDeltaTime = 0.02f;
        public static float deltaTime => fixedDeltaTime * timeScale;
    }

    public enum KeyCode { C, T, Space, LeftControl, RightControl }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> down = new Dictionary<KeyCode, int>(), up = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.TryGetValue(key, out int f) && f == Engine.frame;
        public static bool GetKeyUp(KeyCode key) => up.TryGetValue(key, out int f) && f == Engine.frame;
        /// <summary>
        /// An axis never set reads 0, and a set value returns unsmoothed. Unity throws for an axis
        /// that is not set up and smooths keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        /// <summary>Stand-in only: the key goes down; GetKeyDown holds for the next frame.</summary>
        public static void Press(KeyCode key) { if (held.Add(key)) down[key] = Engine.frame + 1; }
        /// <summary>Stand-in only: the key goes up; GetKeyUp holds for the next frame.</summary>
        public static void Release(KeyCode key) { if (held.Remove(key)) up[key] = Engine.frame + 1; }
        /// <summary>Stand-in only: where the axis stands.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string file = "playerprefs.txt";

        /// <summary>Stand-in only: the file the prefs are kept in; setting it drops what was read.</summary>
        public static string path { get => file; set { file = value; values = null; } }
        static Dictionary<string, int> All => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => All.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => All[key] = value;
        /// <summary>
        /// Nothing reaches the file until Save is called. Unity also writes the prefs on a clean
        /// quit.
        /// </summary>
        public static void Save() => File.WriteAllLines(file, All.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static string identifier => "com.example.placeholder";
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public class RuntimeAnimatorController : Object { }
    public class AudioClip : Object { }
    public class Material : Object { }
    public static class RenderSettings { public static Material skybox; }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the parameters set so far.</summary>
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// A trigger stays true here until it is overwritten. Unity clears a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is true;
        internal override Object Clone()
        {
            var a = (Animator)base.Clone();
            a.parameters = new Dictionary<string, object>(parameters);
            return a;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        /// <summary>Stand-in only: the clip last played once.</summary>
        public AudioClip played;
        public void PlayOneShot(AudioClip clip) => played = clip;
        public void Play() => isPlaying = true;
    }

    public class AudioListener : Behaviour { }
    public class Camera : Behaviour { public float fieldOfView = 60; }
    public class ParticleRenderer : Behaviour { }
    public class EllipsoidParticleEmitter : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
    public class WaitForFixedUpdate { }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class HideInInspector : Attribute { }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
