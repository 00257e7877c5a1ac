// Stand-in for the Unity engine, not the engine: the scene, its objects and components, the
// hierarchy, instantiate, deferred destroy and the frame order, as far as src/ relies on them.
// Members marked "stand-in only" are not the engine's: the host's part calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) toDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go) go.Remove();
            else if (obj is Component component) component.gameObject.components.Remove(component);
        }

        /// <summary>A copy at the original's local position under parent.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy();
            copy.transform.Attach(parent);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = Instantiate(original, parent);
            copy.transform.position = position;
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>Active components of the type in the scene, in an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = ActiveComponents().Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";

        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool activeSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            scene.Add(this);
        }

        /// <summary>The first component; a RectTransform once the object holds a UI Graphic or a Canvas.</summary>
        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        internal bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            // As the serializer does, a null public List field starts empty.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(component) == null && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            if ((component is UI.Graphic || component is Canvas) && !(transform is RectTransform))
            {
                components[0] = new RectTransform { gameObject = this, localPosition = transform.localPosition, localScale = transform.localScale };
            }
            components.Add(component);
        }

        /// <summary>Takes the object out of its parent and, with its children, out of the scene.</summary>
        internal void Remove()
        {
            transform.Attach(null);
            LeaveScene();
        }

        internal void LeaveScene()
        {
            scene.Remove(this);
            foreach (GameObject child in children)
            {
                child.LeaveScene();
            }
        }

        /// <summary>A new object in the scene with copies of the components (their field values) and children.</summary>
        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                copy.Add(component.Clone());
            }
            foreach (GameObject child in children)
            {
                child.Copy().transform.Attach(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal bool live => gameObject.components.Contains(this) && scene.Contains(gameObject) && gameObject.activeInHierarchy;

        internal Component Clone()
        {
            Component copy = (Component)MemberwiseClone();
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal Transform parent => gameObject.parent?.transform;

        /// <summary>The parent's world position plus localPosition; rotation and scale are not composed.</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount => gameObject.children.Count;

        public Transform GetChild(int index)
        {
            return gameObject.children[index].transform;
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Attach(parent);
            position = worldPosition;
        }

        internal void Attach(Transform parent)
        {
            gameObject.parent?.children.Remove(gameObject);
            gameObject.parent = parent?.gameObject;
            parent?.gameObject.children.Add(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot;
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }

    public static class Resources
    {
        static readonly List<(string folder, Object asset)> assets = new List<(string, Object)>();

        /// <summary>Stand-in only: puts a prefab under a Resources folder, as the editor's import would. It leaves the scene.</summary>
        public static void Add(string folder, GameObject prefab)
        {
            prefab.LeaveScene();
            assets.Add((folder.TrimEnd('/'), prefab));
        }

        public static T[] LoadAll<T>(string folder) where T : Object
        {
            return assets.Where(entry => entry.folder == folder.TrimEnd('/')).Select(entry => entry.asset).OfType<T>().ToArray();
        }

        internal static void Clear()
        {
            assets.Clear();
        }
    }

    /// <summary>Stand-in only: the engine's loop, which the host's part runs.</summary>
    public static class EngineStandIn
    {
        const float FixedDeltaTime = 0.02f;

        /// <summary>
        /// One frame: Start on each active behaviour not yet started, FixedUpdate, physics moves each
        /// Rigidbody2D by its velocity, Update, then the frame's Destroy calls. What is added during
        /// a frame starts on the next one.
        /// </summary>
        public static void StepFrame()
        {
            List<MonoBehaviour> behaviours = Live<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.live)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            Run(behaviours, "FixedUpdate");
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * FixedDeltaTime, p.y + body.velocity.y * FixedDeltaTime, p.z);
            }
            Run(behaviours, "Update");
            foreach (Object obj in Object.toDestroy.ToArray())
            {
                Object.DestroyImmediate(obj);
            }
            Object.toDestroy.Clear();
        }

        /// <summary>Stand-in only: empties the scene and Resources.</summary>
        public static void ClearScene()
        {
            Object.scene.Clear();
            Object.toDestroy.Clear();
            Resources.Clear();
        }

        static List<T> Live<T>()
        {
            return Object.ActiveComponents().OfType<T>().ToList();
        }

        static void Run(List<MonoBehaviour> behaviours, string method)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.live)
                {
                    Call(behaviour, method);
                }
            }
        }

        /// <summary>Found by name, public or not, as the engine does.</summary>
        static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
