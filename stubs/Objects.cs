// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform): a plain engine that lets the game's scripts run here. Only the members
// the scripts call, plus what the player loop in Engine.cs needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string ownName;

        public virtual string name { get => ownName; set => ownName = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u && this == u;
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Refresh(copy);
            return copy;
        }

        public static void Destroy(Object o)
        {
            if (o) Engine.destroyAtEnd.Add(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, prefab;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, Transform parent = null, bool rect = false)
        {
            this.name = name;
            Attach(rect ? new RectTransform() : new Transform());
            if (parent != null) transform.SetParent(parent, false);
            Engine.objects.Add(this);
        }

        GameObject() { }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.MakeSerializedFields(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            // Only size is taken from the mesh bounds here and center stays at zero, whereas Unity
            // fits both the center and the size of a new BoxCollider to the mesh.
            if (c is BoxCollider box && GetComponent<MeshFilter>() is MeshFilter mf && mf.mesh != null)
                box.size = mf.mesh.bounds.size;
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// This and GetComponentsInChildren include components on inactive objects, unlike Unity,
        /// whose versions without includeInactive skip objects that are inactive in the hierarchy.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>The object first, then its descendants depth first in sibling order.</summary>
        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree())
                    yield return g;
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that no object uses gives an empty array in this stub, unlike Unity, which throws
        /// for a tag not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

        public void SendMessage(string methodName, object value = null) => Engine.Send(new[] { this }, methodName, value, true);
        public void BroadcastMessage(string methodName, object value = null) => Engine.Send(Tree(), methodName, value, true);

        /// <summary>A copy with its children and components (arrays and events copied too).</summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject { name = name, tag = tag, layer = layer, active = active };
            Engine.objects.Add(copy);
            foreach (Component c in components)
            {
                Component cc = c.CloneMember();
                if (cc is Transform t) { t.children = new List<Transform>(); t.parentTransform = parent; }
                if (cc is Behaviour b) b.live = b.started = false;
                copy.Attach(cc);
            }
            parent?.children.Add(copy.transform);
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        /// <summary>
        /// Fields are copied as they stand, and only arrays and events are made new, so lists stay
        /// shared and references into the copied tree still point at the originals; Unity copies
        /// only serialized fields, deep-copies lists and remaps such references to the clones.
        /// </summary>
        internal Component CloneMember()
        {
            Component c = (Component)MemberwiseClone();
            for (Type t = GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Array a) f.SetValue(c, a.Clone());
                    else if (v is UnityEventBase e) f.SetValue(c, e.Copy());
                }
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool live, started;

        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                Vector3 ps = p == null ? new Vector3(1, 1, 1) : p.lossyScale;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
                rotation = rot;
                position = pos;
            }
            Engine.Refresh(gameObject);
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }

        /// <summary>Turns in the object's own space.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        /// <summary>
        /// Enumerates a snapshot of the children, so reparenting inside the loop skips none of
        /// them, unlike Unity's enumerator, which walks the child indices live.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
