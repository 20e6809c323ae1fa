// Stand-in for Unity's UnityEngine and UnityEngine.UI: a plain object tree with no engine, renderer
// or editor, holding only what the game's scripts call, plus Host, which drives it as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            if (a is null)
            {
                return b is null || b.destroyed;
            }
            return b is null ? a.destroyed : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity takes this position and rotation as world values and sends Awake to an active copy
        /// at once. This stub sets them as local values and sends no message.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, parent, copies);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            // References into the original now point at their copies.
            foreach (MonoBehaviour item in copies.Values.OfType<MonoBehaviour>())
            {
                for (Type type = item.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(item) is Object target && copies.TryGetValue(target, out Object twin))
                        {
                            field.SetValue(item, twin);
                        }
                    }
                }
            }
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component twin = (Component)component.MemberwiseClone();
                twin.gameObject = copy;
                copy.components.Add(twin);
                copies[component] = twin;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// Unity defers destruction to the end of the current frame. This stub removes and marks
        /// the object at once, so it reads as null straight after the call.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                Host.roots.Remove(gameObject.transform);
                MarkDestroyed(gameObject);
            }
        }

        private static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in gameObject.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>
        /// The live components of type T on objects active in the hierarchy, in hierarchy order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Transform root in Host.roots)
            {
                Collect(root, found);
            }
            return found.ToArray();
        }

        private static void Collect<T>(Transform transform, List<T> found) where T : Object
        {
            if (transform.gameObject.activeSelf)
            {
                found.AddRange(transform.gameObject.components.OfType<T>());
                foreach (Transform child in transform.children)
                {
                    Collect(child, found);
                }
            }
        }

        // The host plays one scene; there is no scene load for an object to outlive.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.roots.Add(transform);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Sets only the flag, unlike Unity, which also sends OnEnable or OnDisable, and Awake on a
        /// first activation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter keeps the world position. This stub keeps localPosition
            // unchanged.
            set
            {
                (parentTransform is null ? Host.roots : parentTransform.children).Remove(this);
                parentTransform = value;
                (value is null ? Host.roots : value.children).Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsFirstSibling()
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public enum KeyCode
    {
        R,
        LeftControl
    }

    public static class Input
    {
        /// <summary>
        /// Keys that the host presses for one frame: each is both held and just pressed.
        /// </summary>
        public static List<KeyCode> pressed = new List<KeyCode>();

        public static bool GetKey(KeyCode key) => pressed.Contains(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Application
    {
        public static event Action quitting;

        // Tells the host, which ends the game; the process is its to end.
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// Not Unity's: the engine's part, the scene's root objects and the sending of its messages.
    /// </summary>
    public static class Host
    {
        public static List<Transform> roots = new List<Transform>();

        /// <summary>
        /// Calls Awake, Start or Update on each live behaviour of an active object; an exception
        /// is logged and the others still get the message.
        /// </summary>
        public static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour == null || !behaviour.gameObject.activeInHierarchy)
                {
                    continue;
                }
                try
                {
                    behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException.Message);
                }
            }
        }

        /// <summary>
        /// Destroys every root object, so that a new scene can be built.
        /// </summary>
        public static void Unload()
        {
            foreach (Transform root in roots.ToArray())
            {
                Object.Destroy(root.gameObject);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Scrollbar : MonoBehaviour
    {
        /// <summary>
        /// A plain field, unlike Unity's Scrollbar, which keeps value between 0 and 1 and raises
        /// onValueChanged.
        /// </summary>
        public float value;
    }
}
