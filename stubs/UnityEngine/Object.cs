/*
 * Stand-in for the Unity engine (not the real engine): objects, components, game objects and the
 * transform hierarchy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        [NoClone] readonly int instanceId = ++lastId;
        [NoClone] internal bool isDestroyed;
        [NoClone] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }
        public override int GetHashCode() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.isDestroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.Clone(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Engine.Clone(original, null, position, rotation); }

        public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its root here. Unity's DontDestroyOnLoad only works on root
            // objects and warns instead for others.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T t) found.Add(t);
                foreach (var c in go.components) if (c is T ct && !c.isDestroyed) found.Add(ct);
            }
            return found.ToArray();
        }
    }

    /// <summary>Marks stand-in bookkeeping that Instantiate must not copy.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoCloneAttribute : Attribute { }

    public class Component : Object
    {
        [NoClone] internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner?.transform; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [NoClone] bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) Engine.Refresh(mb);
            }
        }
        internal bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
        internal void SetEnabledSilently(bool value) { isEnabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NoClone] internal bool awoken, enabledState, started;

        public static void print(object message) { Debug.Log(message); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            var method = Engine.FindMethod(GetType(), methodName, 0);
            if (method == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started"); return null; }
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
    }

    public sealed class GameObject : Object
    {
        [NoClone] internal readonly List<Component> components = new List<Component>();
        [NoClone] internal bool activeFlag = true, keepOnLoad, isPrefab;
        [NoClone] Transform ownTransform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isPrefab = Engine.buildingPrefab > 0;
            bool rect = components.Contains(typeof(RectTransform));
            ownTransform = Attach(rect ? new RectTransform() : new Transform());
            Engine.Register(this);
            foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return ownTransform; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return activeFlag && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            Engine.RefreshHierarchy(this);
        }

        T Attach<T>(T c) where T : Component { c.owner = this; components.Add(c); return c; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = Attach((Component)Activator.CreateInstance(componentType, true));
            if (c is MonoBehaviour mb) Engine.Added(mb);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.isDestroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.isDestroyed) return t; return default(T); }
        public T[] GetComponents<T>() { return components.Where(c => !c.isDestroyed).OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children) Collect(child.gameObject, found, includeInactive);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Every primitive gets an empty mesh and a BoxCollider in this stub. Unity builds the
            // shape's mesh and gives other shapes other colliders, for example a SphereCollider
            // for a sphere.
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().mesh = new Mesh();
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NoClone] internal Transform parentTransform;
        [NoClone] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public bool IsChildOf(Transform parent)
        {
            for (var t = this; t != null; t = t.parentTransform) if (t == parent) return true;
            return false;
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are searched, by exact name. A path with '/' finds nothing here,
        /// while Unity's Find follows such paths down the hierarchy.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        internal void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            var r = Quaternion.Inverse(localRotation) * (q - localPosition);
            return new Vector3(Div(r.x, localScale.x), Div(r.y, localScale.y), Div(r.z, localScale.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (newParent != null && newParent.gameObject.isPrefab) Engine.MarkPrefab(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy) Engine.RefreshHierarchy(gameObject);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
    }
}
