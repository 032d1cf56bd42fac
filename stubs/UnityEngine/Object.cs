// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        internal Object Copy()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj, t);

        /// <summary>
        /// Accepts only a GameObject: any other Object fails the cast, whereas Unity also clones a
        /// component together with its object.
        /// </summary>
        public static Object Instantiate(Object original) => Host.Instantiate((GameObject)original, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Host.Instantiate((GameObject)original, t => { t.position = position; t.rotation = rotation; });

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.LiveObjects().SelectMany(g => g.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>
        /// The default name differs from Unity's, which is "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal bool inScene => !destroyed && !Root().prefab;
        GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (value) Host.AwakeTree(this);
            else Host.StopInactiveCoroutines();
        }

        /// <summary>An object has at most one Rigidbody and one CharacterController: a second gives null.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            if ((typeof(T) == typeof(Rigidbody) || typeof(T) == typeof(CharacterController)) && GetComponent<T>() != null)
                return null;
            var c = new T { gameObject = this };
            components.Add(c);
            if (inScene && activeInHierarchy) Host.Awake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Compares the whole name only; Unity also takes a path of parent and child names joined
        /// by a slash.
        /// </summary>
        public static GameObject Find(string name) => Host.LiveObjects().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// Any tag is accepted and an unmatched one gives null; Unity throws for a tag not defined
        /// in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.LiveObjects().FirstOrDefault(g => g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = g;
            map[transform] = g.transform;
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            g.transform.SetParentRaw(parent);
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.Copy();
                k.gameObject = g;
                k.Cloned();
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in transform) child.gameObject.Clone(g.transform, map);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        /// <summary>Called on a fresh copy made by Instantiate, so it owns no state of the original.</summary>
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Cloned() => awoken = started = false;

        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Quaternion local = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get => local; set => local = value.Normalized(); }

        /// <summary>Setting the parent keeps the world position and rotation, as the engine does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParentRaw(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParentRaw(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

        /// <summary>Turns the forward axis toward the point, keeping the world up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = (worldPosition - position).normalized;
            if (d.magnitude == 0) return;
            rotation = Quaternion.Euler(-(float)Math.Asin(d.y) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }

        /// <summary>
        /// Only direct children with the exact name; Unity's Find also follows a path down to
        /// grandchildren.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
