// Stand-in for the Unity engine, not Unity itself: input, time, stored settings, the rider's
// controller on a flat floor at y = 0, colliders, sound and animation as the game's scripts call them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, LeftShift, A, D }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector3 position;
    }

    /// <summary>Set by the host; key presses, releases and touches last one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// The axis name is ignored here, and only A and D are read, whereas Unity reads the axis
        /// configured under that name.
        /// </summary>
        public static float GetAxisRaw(string axisName) => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static void Press(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
            (pressed ? down : up).Add(key);
        }

        public static void AddTouch(Touch touch) => touches.Add(touch);

        public static void ResetInputAxes()
        {
            held.Clear();
            EndFrame();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touches.Clear();
        }
    }

    public static class Time
    {
        /// <summary>
        /// Here the frame time is fixed at 0.02 and does not follow timeScale, unlike Unity, where
        /// deltaTime varies with the frame and is scaled by timeScale.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float timeScale = 1;
        internal static float time;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : string.Empty;

        public static void SetString(string key, string value) => values[key] = value;

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll() => values.Clear();
    }

    public static class Screen
    {
        /// <summary>
        /// Here the height is fixed at 1920 pixels, unlike Unity, which reports the actual screen
        /// height.
        /// </summary>
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
    }

    public class HideInInspector : Attribute
    {
    }

    /// <summary>Contacts are not computed: the host delivers them.</summary>
    public class CharacterController : Component
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            transform.position = new Vector3(p.x, Math.Max(p.y, 0), p.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
    }

    /// <summary>Keeps the values set.</summary>
    public class Animator : Component
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => values[name] = value;

        public void SetFloat(string name, float value) => values[name] = value;
    }

    /// <summary>Keeps the clip played.</summary>
    public class Animation : Component
    {
        public string clip;

        public void Play(string animation) => clip = animation;
    }

    /// <summary>A clip plays until stopped; plays counts the Play calls.</summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public int plays;

        public void Play()
        {
            isPlaying = true;
            plays++;
        }

        public void Stop() => isPlaying = false;
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
    }
}
