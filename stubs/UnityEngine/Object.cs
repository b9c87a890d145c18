// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with Unity's null semantics for destroyed objects and the clone of Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public string name
        {
            get { return objectName; }
            set { objectName = value ?? ""; }
        }

        static bool IsNull(Object o) { return o is null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare type name, as in "Cube (GameObject)", where Unity prints the full name
        /// with its namespace, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Clone(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Cloner.Clone(original, null, null, parent);
        }

        /// <summary>Destroys at the end of the frame, or t seconds of game time later.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).OfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return FindObjectsOfType(typeof(T), includeInactive).OfType<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type, bool includeInactive = false)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            // As in Unity, the array is of the asked type, so "as GameObject[]" holds it.
            var typed = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(typed);
            return typed;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfFlag = true;
        [NonSerialized] internal bool keptOnLoad;
        [NonSerialized] internal bool asset;
        [NonSerialized] internal int serial;

        /// <summary>
        /// Any string can be stored as the tag here, unlike Unity, which throws when a tag not
        /// defined in the project's tag list is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            serial = Engine.NextSerial();
            var t = new Transform();
            t.Attach(this);
            components.Add(t);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;

        internal bool isAsset => transform.root.gameObject.asset;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = transform; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelfFlag || t.gameObject.asset) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Engine.ActivationChanged(this, was);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!need.type.IsAbstract && need.type != typeof(Collider) && need.type != typeof(Renderer) && GetComponent(need.type) == null)
                    AddComponent(need.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return GetComponentsInChildren<Component>(includeInactive).Where(type.IsInstanceOfType).ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeSelfFlag) return;
            list.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) CollectInChildren(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Engine.Send(this, methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Engine.Send(this, methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (GameObject go in transform.SelfAndDescendants().Select(t => t.gameObject).ToList())
                any |= Engine.Send(go, methodName, value, SendMessageOptions.DontRequireReceiver);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    string[] parts = path.Split('/');
                    if (go.name != parts[parts.Length - 1]) continue;
                    Transform t = go.transform;
                    bool ok = true;
                    for (int i = parts.Length - 2; i >= 0 && ok; i--)
                    {
                        t = t.parentTransform;
                        ok = t != null && t.name == parts[i];
                    }
                    if (ok && (!name.StartsWith("/") || t.parentTransform == null)) return go;
                }
                else if (go.name == name) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException. FindGameObjectsWithTag below likewise gives an empty array where
            // Unity throws.
            return Engine.LiveObjects().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        }


        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.LiveObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>();
            // Plane and Quad fall to the last branch and get a unit BoxCollider, where Unity gives
            // both a MeshCollider. The mesh is a new Mesh named after the primitive rather than
            // Unity's shared built-in shape.
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
            else if (type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder) go.AddComponent<CapsuleCollider>();
            else go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        /// <summary>A component's name is its GameObject's.</summary>
        public new string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public bool CompareTag(string t) { return owner.tag == t; }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return owner.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            owner.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            owner.BroadcastMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object r = Engine.Call(this, methodName, value, out bool found);
            if (!found) Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return r as Coroutine;
        }

        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.Root == routine); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.MethodName == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>
    /// The header text is dropped, as are the space height and the tooltip text below. Unity keeps
    /// each in a public field (header, height, tooltip) of a PropertyAttribute subclass.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        /// <summary>
        /// Only the one-type form exists here, while Unity's RequireComponent also takes two or
        /// three types.
        /// </summary>
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
