/*
 * Stand-in for the Unity engine (not the real engine): the frame loop, messages, coroutines,
 * cloning and scene loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>What the engine does between frames; the start program and the tests drive it.</summary>
    public static class Engine
    {
        /// <summary>
        /// Game time moves by exactly this much per Step, 50 frames per second of game time, not by
        /// the wall clock as in Unity.
        /// </summary>
        internal const float FrameTime = 0.02f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static List<MonoBehaviour> deferred;
        internal static int buildingPrefab;
        static string pendingScene;

        internal static int FrameCount { get; private set; }
        public static string SceneName { get; private set; } = "";
        internal static int SceneIndex { get { return sceneOrder.IndexOf(SceneName); } }
        public static bool QuitRequested { get; internal set; }
        /// <summary>Errors the game's own code threw inside messages and coroutines (Unity logs and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Forgets every object and scene: a fresh engine, as a new process would have.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) { go.isDestroyed = true; foreach (var c in go.components) c.isDestroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear();
            sceneBuilders.Clear(); sceneOrder.Clear(); Errors.Clear();
            deferred = null; buildingPrefab = 0; pendingScene = null; SceneName = "";
            FrameCount = 0; Time.exactTime = 0; Time.deltaTime = FrameTime; QuitRequested = false;
            Input.heldKeys.Clear();
            Animator.Reset();
        }

        internal static void Register(GameObject go) { if (!go.isPrefab) objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.isDestroyed && !o.isPrefab).ToList(); }
        /// <summary>Every live object of the loaded scenes, roots and children, in creation order.</summary>
        public static IReadOnlyList<GameObject> AllObjects() { return SceneObjects().ToList(); }

        // ---- prefabs: objects kept out of the scene, for Instantiate ----
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            buildingPrefab++;
            try { var go = new GameObject(name); build(go); return go; }
            finally { buildingPrefab--; }
        }
        internal static void MarkPrefab(GameObject go)
        {
            if (go.isPrefab) return;
            go.isPrefab = true;
            objects.Remove(go);
            foreach (var c in go.components.OfType<MonoBehaviour>()) behaviours.Remove(c);
            foreach (var child in go.transform.children) MarkPrefab(child.gameObject);
        }

        // ---- lifecycle messages ----
        internal static void Added(MonoBehaviour mb)
        {
            if (mb.owner.isPrefab) return;
            behaviours.Add(mb);
            if (deferred != null) deferred.Add(mb); else Refresh(mb);
        }

        /// <summary>Builds objects the way a scene or Instantiate does: every field first, then Awake and OnEnable.</summary>
        public static T Build<T>(Func<T> build)
        {
            var outer = deferred;
            deferred = new List<MonoBehaviour>();
            try { return build(); }
            finally
            {
                var pending = deferred;
                deferred = outer;
                foreach (var mb in pending) Refresh(mb);
            }
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.owner == null || mb.owner.isPrefab || mb.isDestroyed) return;
            if (deferred != null && deferred.Contains(mb)) return;
            bool active = mb.owner.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool shouldEnable = active && mb.enabled && mb.awoken && !mb.isDestroyed;
            if (shouldEnable && !mb.enabledState)
            {
                mb.enabledState = true;
                Send(mb, "OnEnable");
            }
            else if (!shouldEnable && mb.enabledState)
            {
                mb.enabledState = false;
                Send(mb, "OnDisable");
            }
            if (!active) StopCoroutines(mb, c => true);
        }

        internal static void RefreshHierarchy(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Refresh(mb);
            foreach (var child in go.transform.children.ToList()) RefreshHierarchy(child.gameObject);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (found != null || t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == name)) break;
            }
            return methods[key] = found;
        }

        /// <summary>Sends a message by name, as Unity does: the most-derived declaration, any access; a message that
        /// returns IEnumerator runs as a coroutine.</summary>
        public static bool Send(MonoBehaviour mb, string message, params object[] args)
        {
            var method = FindMethod(mb.GetType(), message, args.Length);
            if (method == null) return false;
            var result = Call(mb, method, args);
            if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            return true;
        }

        static object Call(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try { return method.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { c.done = true; return; }
            if (c.done) return;
            c.yieldFrame = FrameCount;
            c.resumeTime = 0;
            c.waitFor = null;
            // Only WaitForSeconds, Coroutine and IEnumerator yields wait; anything else,
            // WaitForFixedUpdate included, resumes on the next frame, where Unity would wait for
            // the next physics step.
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.resumeTime = Time.exactTime + w.seconds; break;
                case Coroutine inner: c.waitFor = inner; break;
                case IEnumerator nested: c.waitFor = StartCoroutine(c.owner, nested, null); break;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.waitFor != null) return c.waitFor.done;
            return FrameCount > c.yieldFrame && Time.exactTime >= c.resumeTime - 1e-6;
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.isDestroyed) return;
            switch (obj)
            {
                case GameObject go:
                    foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                    foreach (var c in go.components.Where(c => !(c is Transform)).ToList()) DestroyNow(c);
                    go.transform.parentTransform?.children.Remove(go.transform);
                    go.transform.isDestroyed = true;
                    go.isDestroyed = true;
                    objects.Remove(go);
                    break;
                case Transform t:
                    DestroyNow(t.gameObject);
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.enabledState) { mb.enabledState = false; Send(mb, "OnDisable"); }
                        if (mb.awoken) Send(mb, "OnDestroy");
                        StopCoroutines(mb, x => true);
                        behaviours.Remove(mb);
                    }
                    c.isDestroyed = true;
                    c.owner?.components.Remove(c);
                    break;
                default:
                    obj.isDestroyed = true;
                    break;
            }
        }

        // ---- the frame ----
        public static void Step()
        {
            FrameCount++;
            Time.deltaTime = FrameTime;
            Time.exactTime += FrameTime;
            var live = behaviours.ToList();
            foreach (var mb in live)
                if (mb.enabledState && !mb.started && !mb.isDestroyed) { mb.started = true; Send(mb, "Start"); }
            // Only Start, Update and OnRenderImage are sent each frame; there is no FixedUpdate or
            // LateUpdate pass as in Unity.
            foreach (var mb in live)
                if (mb.enabledState && mb.started && !mb.isDestroyed) Send(mb, "Update");
            Animator.Tick();
            foreach (var camera in Object.FindObjectsOfType<Camera>())
                foreach (var mb in camera.GetComponents<MonoBehaviour>())
                    if (mb.enabledState) Send(mb, "OnRenderImage", new RenderTexture(), new RenderTexture());
            // Coroutines resume after OnRenderImage here; in Unity, yield null and WaitForSeconds
            // resume after Update, before rendering.
            foreach (var c in coroutines.ToList())
                if (!c.done && Ready(c)) Advance(c);
            coroutines.RemoveAll(c => c.done);
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            if (pendingScene != null) { var name = pendingScene; pendingScene = null; LoadScene(name); }
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        // ---- scenes ----
        public static void RegisterScene(string name, Action build)
        {
            if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
            sceneBuilders[name] = build;
        }
        public static IReadOnlyList<string> Scenes { get { return sceneOrder; } }
        internal static string SceneAt(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null; }
        internal static void RequestLoad(string name) { pendingScene = name; }

        /// <summary>Loads a scene now: all but the kept objects go, then the scene's builder makes the new ones.</summary>
        public static void LoadScene(string name)
        {
            if (!sceneBuilders.TryGetValue(name ?? "", out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) DestroyNow(go);
            bool first = SceneName == "";
            SceneName = name;
            Build(() => { build(); return 0; });
            if (!first)
                foreach (var mb in behaviours.ToList())
                if (mb.awoken && !mb.isDestroyed && !Send(mb, "OnLevelWasLoaded")) Send(mb, "OnLevelWasLoaded", SceneIndex);
        }

        // ---- Instantiate ----
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null) return (T)CloneAsset(original);
            return Build(() =>
            {
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                var copy = CopyHierarchy(sourceGo, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                copy.name = sourceGo.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                return (T)map[original];
            });
        }

        static Object CloneAsset(Object original)
        {
            // The copy is made without running a constructor and gets every field as it stands, so
            // arrays and lists stay shared with the original; Unity's Instantiate copies an
            // asset's serialized data instead.
            var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            for (var t = original.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            go.activeFlag = source.activeFlag;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            foreach (var c in go.components.OfType<MonoBehaviour>()) Added(c);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NoCloneAttribute)) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    bool engineField = t.Assembly == typeof(Engine).Assembly;
                    if (!engineField && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (TryCopyValue(f.GetValue(from), map, out var value)) f.SetValue(to, value);
                }
            if (from is Behaviour b) ((Behaviour)to).SetEnabledSilently(b.enabled);
        }

        static bool TryCopyValue(object value, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object o) { result = map.TryGetValue(o, out var mapped) ? mapped : o; return true; }
            var type = value.GetType();
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) if (TryCopyValue(array.GetValue(i), map, out var e)) copy.SetValue(e, i);
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(TryCopyValue(item, map, out var e) ? e : null);
                result = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && type.Namespace?.StartsWith("System") != true)
            {
                var copy = Activator.CreateInstance(type, true);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && TryCopyValue(f.GetValue(value), map, out var e)) f.SetValue(copy, e);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
