// Stand-in for the Unity engine, not Unity itself: the objects, components and frame loop that the
// game's scripts call, plus what the host needs to build scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object exists) => exists != null;

        /// <summary>A copy of the original, its components copied, put into the open scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (Component component in original.components.Skip(1))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>Removes the object from the scene after t seconds of game time (0: at the end of the frame).</summary>
        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.destroys.Add((obj, Time.time + t));
        }

        /// <summary>The components of that type on the active objects of the open scene.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        /// <summary>A new object of the open scene; a prefab (inScene false) stays outside it.</summary>
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                scene.Add(this);
            }
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf)
            {
                component.Send("Awake");
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method of that name, public or private, on every component of the object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                component.Send(methodName, value);
            }
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(o => o.activeSelf && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        internal void Send(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The frame loop: Start, Update, coroutines, LateUpdate, then delayed destroys and scene loads.</summary>
    public static class Engine
    {
        internal static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
        static readonly List<(IEnumerator routine, float at, int frame)> routines = new List<(IEnumerator, float, int)>();
        static int frameCount;

        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            Each(b => { if (!b.started) { b.started = true; b.Send("Start"); } });
            Each(b => b.Send("Update"));
            foreach (var entry in routines.ToArray())
            {
                if (entry.frame < frameCount && entry.at <= Time.time && routines.Remove(entry))
                {
                    Resume(entry.routine);
                }
            }
            Each(b => b.Send("LateUpdate"));
            foreach (var entry in destroys.ToArray())
            {
                if (entry.at <= Time.time && destroys.Remove(entry))
                {
                    GameObject.scene.Remove(entry.obj);
                }
            }
            Input.EndFrame();
            SceneManagement.SceneManager.EndFrame();
        }

        static void Each(Action<MonoBehaviour> message)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            {
                if (behaviour.enabled && behaviour.gameObject.activeSelf)
                {
                    message(behaviour);
                }
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frameCount));
            }
        }

        /// <summary>Drops every object, routine and pending destroy of the scene that closes.</summary>
        internal static void Clear()
        {
            GameObject.scene.Clear();
            routines.Clear();
            destroys.Clear();
        }
    }
}
