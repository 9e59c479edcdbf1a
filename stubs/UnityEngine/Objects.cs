// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. The frame loop that drives them is in Host.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal virtual bool Dead => destroyed;
        public virtual string name { get; set; }

        static bool Null(Object o) => o is null || o.Dead;
        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b) => Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>The object and its children go at the end of the frame.</summary>
        public static void Destroy(Object o) => Host.destroys.Add((GameObject)o);

        /// <summary>Clones a GameObject with its children and components; references inside the copy point into the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone((GameObject)original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only fields holding a single Object are redirected into the copy; arrays and lists
            // in the copy keep pointing at the original's objects, where Unity remaps those too.
            foreach (Object o in map.Values)
                if (o is Component c)
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object n)) f.SetValue(c, n);
            return copy;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
                if (!(c is Transform)) go.components.Add((Component)(map[c] = c.CopyTo(go)));
            foreach (Transform child in src.transform.children.ToArray()) Clone(child.gameObject, go.transform, map);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => activeSelf = value; }
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable runs, as Unity would call.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs here; the host wakes the script at the start of the next frame, where
            // Unity calls Awake inside AddComponent on an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T t) return t;
            return null;
        }
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public AudioSource audio => GetComponent<AudioSource>();

        /// <summary>Calls the named method on every script of this object, enabled or not, as Unity's messages do.</summary>
        internal void Message(string method, object arg)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m) Host.Call(m, method, arg);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Dead => destroyed || gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public Camera camera => gameObject.camera;
        public Collider2D collider2D => gameObject.collider2D;
        public AudioSource audio => gameObject.audio;

        internal virtual Component CopyTo(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        /// <summary>Set once the host has woken it; a clone wakes again.</summary>
        internal bool awake;

        internal override Component CopyTo(GameObject go)
        {
            var b = (Behaviour)base.CopyTo(go);
            b.awake = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        internal override Component CopyTo(GameObject go)
        {
            var m = (MonoBehaviour)base.CopyTo(go);
            m.started = false;
            return m;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 TransformPoint(Vector3 v)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, v);
            return parentTransform is null ? p : parentTransform.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 v)
        {
            Vector3 p = Quaternion.Inverse(localRotation) * ((parentTransform is null ? v : parentTransform.InverseTransformPoint(v)) - localPosition);
            return Divide(p, localScale);
        }
        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                localScale = value is null ? s : Divide(s, value.lossyScale);
            }
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public Transform GetChild(int index) => children[index];

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }
        void Collect<T>(List<T> found) where T : Component
        {
            foreach (Component c in gameObject.components) if (c is T t) found.Add(t);
            foreach (Transform child in children) child.Collect(found);
        }
    }
}
