// Stand-in for the Unity engine: objects, components and transforms, as far as the scripts use them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The object and its children leave the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here; any other Object fails the cast, unlike
            // Unity, which also destroys single components.
            Engine.doomed.Add((GameObject)obj);
        }

        public static Object Instantiate(Object original)
        {
            var prefab = (GameObject)original;
            var copy = new GameObject(prefab.name) { tag = prefab.tag };
            copy.transform.position = prefab.transform.position;
            // Copies only the object's own components, memberwise and shallowly, and none of its
            // children, unlike Unity, which copies the whole hierarchy.
            foreach (var c in prefab.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((Time.time + time, this, methodName));
        }

        // Unity calls the scripts' messages by name, private ones too.
        internal void Call(string method, params object[] args)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, dead;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        internal bool Live => !dead && (transform.parent == null || transform.parent.gameObject.Live);
        internal bool Shown => active && (transform.parent == null || transform.parent.gameObject.Shown);

        public static GameObject Find(string name) => Engine.scene.Find(o => o.Shown && o.name == name);

        public void SetActive(bool value)
        {
            // Only sets the flag here; Unity also calls OnEnable or OnDisable.
            active = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        // The way the animator's events and contacts reach the scripts.
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                b.Call(methodName, value);
            }
        }
    }

    // No scale or rotation: the world position is the parent's plus the local one.
    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => (parent == null ? default : parent.position) + localPosition;
            set => localPosition = value - (parent == null ? default : parent.position);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            parent = p;
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform Find(string name) => Engine.scene.Find(o => o.transform.parent == this && o.name == name)?.transform;
    }
}
