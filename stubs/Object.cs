// Stand-in for the game engine's object model (UnityEngine): objects, components, scripts and
// transforms, only as far as the scripts in src/ and the host need them. Not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object o) => base.Equals(o);

        public override int GetHashCode() => base.GetHashCode();

        // Takes the object out at the end of the frame.
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        // Puts a copy of the object and its components, fields as set, into the scene.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
            }
            copy.transform.parent = parent;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original, null);
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        // An object made for a prefab stays out of the scene; its copies go in.
        public GameObject(string name = "GameObject", bool prefab = false)
        {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
    }

    // Positions only: a child's position follows its parent's; no rotation.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 up => new Vector3(0, 1, 0);
    }

    public class SerializeField : System.Attribute
    {
    }

    public class CreateAssetMenuAttribute : System.Attribute
    {
        public string fileName, menuName;
    }
}
