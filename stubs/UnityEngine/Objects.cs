// Stands in for Unity's engine (UnityEngine), which can't be had here: objects, transforms, scenes, frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, copies the object's components but not its children.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = ((Component)(Object)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.started = false;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<RectTransform>();
            copy.transform.parent = parent;
            foreach (MonoBehaviour behaviour in copy.components.OfType<MonoBehaviour>())
            {
                behaviour.Call("Awake");
            }
            return (T)(Object)copy.components.First(c => c.GetType() == original.GetType());
        }

        /// <summary>
        /// Unity takes any Object and destroys it at the end of the frame; this takes only a
        /// GameObject and removes it at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            Engine.Objects.Remove(go);
            go.transform.parent = null;
        }

        /// <summary>
        /// Includes components on inactive objects, which Unity leaves out.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.Objects.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
            Array array = Array.CreateInstance(type, found.Length);
            found.CopyTo(array, 0);
            return (Object[])array;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public RectTransform transform;
        public bool activeSelf = true;
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only sets the flag, while Unity would also call OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Only the z rotation turns positions, and scale is ignored, unlike Unity.
        /// </summary>
        float angle { get { return localRotation.eulerAngles.z + (parent == null ? 0 : parent.angle); } }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Turn(localPosition, parent.angle); }
            set { localPosition = parent == null ? value : Turn(value - parent.position, -parent.angle); }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            float worldAngle = angle;
            parent = newParent;
            localRotation = Quaternion.Euler(0, 0, worldAngle - (parent == null ? 0 : parent.angle));
            position = world;
        }

        /// <summary>
        /// Ignores x and y, unlike Unity.
        /// </summary>
        public void Rotate(float x, float y, float z)
        {
            localRotation = Quaternion.Euler(0, 0, localRotation.eulerAngles.z + z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect { get { return new Rect { width = sizeDelta.x }; } }
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public struct Rect
    {
        public float width;
    }

    // The engine's part of the player: the scene's objects and the frame that it runs.
    public static class Engine
    {
        public static List<GameObject> Objects = new List<GameObject>();
        public static bool Quit;

        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Live().ToList())
            {
                if (Objects.Contains(behaviour.gameObject)) behaviour.Call("Update");
            }
            Input.lastKeys = new HashSet<KeyCode>(Input.keys);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>());
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> Builders = new Dictionary<string, Action>();

        /// <summary>
        /// Builds the scene at once, whereas Unity finishes loading in the next frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            Engine.Objects.Clear();
            Builders[name]();
        }
    }
}
