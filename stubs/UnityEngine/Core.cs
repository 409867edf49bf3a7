// Stand-in for Unity's object model, component lifecycle, timers and frame loop: part of the plain
// engine stand-in that lets the game's scripts run without Unity (no rendering, no physics engine).
// Engine.Load builds a scene, Engine.Step plays one frame; both are for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stub keeps hideFlags on each Object but never reads them, and its HideAndDontSave is 1;
    /// in Unity HideAndDontSave is a combination of several flags (61) that hides the object and
    /// keeps it out of saving and unloading.
    /// </summary>
    public enum HideFlags { HideAndDontSave = 1 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string name) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// RequireComponent is only recorded here: AddComponent in this stub never adds the component
    /// it names, while Unity adds any required component that is missing when the requiring one is
    /// added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string objectName = "";
        internal bool destroyed;
        public HideFlags hideFlags;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object ShallowCopy()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // The stub marks the root of whatever object it is given, so a child keeps its whole
            // hierarchy; Unity's DontDestroyOnLoad only works on root objects (or components on
            // them) and does nothing for a child but log a warning.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Instantiate(original, position, rotation, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = (T)Engine.Clone(original, parent, true, position, rotation);
            return copy;
        }
        public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, null, true, position, rotation); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                {
                    if (type.IsInstanceOfType(go)) found.Add(go);
                    found.AddRange(go.components.Where(type.IsInstanceOfType));
                }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformField;
        internal bool isAsset, keepOnLoad;
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;

        /// <summary>
        /// An unnamed object is called "GameObject" in this stub, unlike Unity, which names it "New
        /// Game Object".
        /// </summary>
        public GameObject() : this("GameObject") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transformField = new Transform();
            transformField.go = this;
            components.Add(transformField);
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform { get { return transformField; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transformField.parentField == null || transformField.parentField.gameObject.activeInHierarchy); }
        }
        internal bool InScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Engine.LiveStates(this);
            active = value;
            Engine.ApplyActivation(before);
        }

        /// <summary>
        /// Only the strings are compared, so a tag that is not defined just gives false in this
        /// stub, unlike Unity, which reports an error for it.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Subtree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray(); }
        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Subtree(includeInactive)) yield return g;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transformField)) return transformField;
                var old = transformField;
                var t = (Transform)Activator.CreateInstance(type);
                t.go = this;
                t.CopyPlacement(old);
                components[components.IndexOf(old)] = t;
                transformField = t;
                return t;
            }
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (InScene && activeInHierarchy && !Engine.loading) Engine.Awaken(c);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("No component of " + name + " takes the message " + methodName);
        }

        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split('/');
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0] || (parts.Length > 1 || name.StartsWith("/")) && go.transform.parent != null) continue;
                if (parts.Length == 1) return go;
                var t = go.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// A tag no active object carries gives null, as in Unity, but so does a tag that is not
        /// defined at all; Unity throws for that one.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        internal override string GetName() { return go.name; }
        internal override void SetName(string value) { go.name = value; }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
        /// <summary>The engine's own per-frame work for a built-in component (an agent walking, say), after Update.</summary>
        internal virtual void EngineUpdate() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, repeat = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate }); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine on the inactive object " + name + ": nothing runs");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            routines.Add(c);
            c.Advance();
            return c;
        }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
        }
        public void StopAllCoroutines() { foreach (var c in routines.ToList()) c.Stop(); }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>Only held by the game (DoorOpener.curve), never evaluated.</summary>
    [Serializable]
    public class AnimationCurve { }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A load or other background operation; a coroutine that yields it waits for isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool allowSceneActivation = true;
        public bool isDone;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeTime;
        internal object waitingOn;
        internal int resumeFrame;
        internal bool done;

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }

        internal bool Ready()
        {
            if (Time.frameCount < resumeFrame || Time.time + 1e-4f < resumeTime) return false;
            if (waitingOn is Coroutine c) return c.done;
            if (waitingOn is AsyncOperation op) return op.isDone;
            return true;
        }

        internal void Advance()
        {
            waitingOn = null;
            resumeTime = 0f;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                var y = top.Current;
                resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                else if (y is IEnumerator e) { stack.Push(e); continue; }
                else if (y is Coroutine || y is AsyncOperation) waitingOn = y;
                return;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    /// <summary>
    /// The engine's loop for the example program and the tests: Load builds a scene the way a
    /// scene file loads, Step plays one frame, Run plays several.
    /// </summary>
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool loading;

        /// <summary>Exceptions thrown by the game's code during frames: logged, then the frame goes on, as in Unity.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Builds a scene: objects made inside build are awoken together once it returns.</summary>
        public static void Load(Action build)
        {
            bool outer = loading;
            loading = true;
            try { build(); }
            finally { loading = outer; }
            if (outer) return;
            foreach (var go in SceneObjects().ToList())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.awoken && go.activeInHierarchy && go.InScene) Awaken(mb);
        }

        /// <summary>Makes the object an asset (a prefab): out of the scene, never awoken, only copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.transform.root.gameObject.isAsset = true;
            return go;
        }

        /// <summary>Destroys every object of the scene but those kept by DontDestroyOnLoad, and clears the timers.</summary>
        public static void Reset(bool everything = true)
        {
            foreach (var go in SceneObjects().Where(g => g.transform.parent == null && (everything || !g.keepOnLoad)).ToList())
                DestroyNow(go);
            if (everything)
            {
                objects.Clear();
                invokes.Clear();
                pendingDestroy.Clear();
                Exceptions.Clear();
                Time.timeScale = 1f;
                Time.time = 0f;
                Time.frameCount = 0;
            }
        }

        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.InScene).ToList(); }

        /// <summary>Plays frames for the given seconds of real time, dt at a time.</summary>
        public static void Run(float seconds, float dt = 0.05f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        /// <summary>Plays one frame of dt seconds.</summary>
        public static void Step(float dt = 0.05f)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            var live = Behaviours();
            foreach (var mb in live)
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            // FixedUpdate runs exactly once per frame whose scaled deltaTime is above zero; Unity
            // runs it at its fixed timestep, zero or more times a frame depending on elapsed time,
            // so physics-rate code here follows the frame rate instead.
            if (Time.deltaTime > 0f) foreach (var mb in Behaviours()) if (mb.started && Runs(mb)) Call(mb, "FixedUpdate", null);
            foreach (var mb in Behaviours()) if (mb.started && Runs(mb)) Call(mb, "Update", null);
            foreach (var c in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
                if (!c.destroyed && !(c is MonoBehaviour) && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate();
            RunInvokes();
            foreach (var mb in Behaviours())
                foreach (var c in mb.routines.ToList())
                    if (!c.done && c.Ready()) c.Advance();
            foreach (var mb in Behaviours()) if (mb.started && Runs(mb)) Call(mb, "LateUpdate", null);
            EndOfFrame();
            SceneManagement.SceneManager.Tick(); Input.EndFrame();
        }

        static bool Runs(MonoBehaviour mb) { return mb.awoken && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList();
        }

        static void RunInvokes()
        {
            for (int guard = 0; guard < 1000; guard++)
            {
                var next = invokes.Where(i => i.due <= Time.time + 1e-4f).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) return;
                if (next.repeat > 0f) next.due += next.repeat; else invokes.Remove(next);
                if (next.target.destroyed) { invokes.Remove(next); continue; }
                Call(next.target, next.method, null);
            }
        }

        static void EndOfFrame()
        {
            var due = pendingDestroy.Where(p => p.Value <= Time.time + 1e-4f).ToList();
            foreach (var p in due)
            {
                pendingDestroy.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                // Every component is still there while its siblings get OnDisable and OnDestroy.
                foreach (var c in go.components.ToList()) if (!(c is Transform)) Release(c);
                foreach (var c in go.components) c.destroyed = true;
                go.components.RemoveAll(c => !(c is Transform));
                go.transform.SetParent(null);
                go.transform.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            if (obj is Component comp)
            {
                Release(comp);
                comp.go.components.Remove(comp);
            }
            obj.destroyed = true;
        }

        static void Release(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (mb.awoken && mb.enabled && mb.go.activeInHierarchy) Call(mb, "OnDisable", null);
            if (mb.awoken) Call(mb, "OnDestroy", null);
            mb.StopAllCoroutines();
            invokes.RemoveAll(i => i.target == mb);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static List<KeyValuePair<GameObject, bool>> LiveStates(GameObject root)
        {
            return root.Subtree(true).Select(g => new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy)).ToList();
        }

        internal static void ApplyActivation(List<KeyValuePair<GameObject, bool>> before)
        {
            if (loading) return;
            foreach (var p in before)
            {
                var go = p.Key;
                if (!go.InScene || go.activeInHierarchy == p.Value) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.activeInHierarchy)
                    {
                        if (!mb.awoken) Awaken(mb);
                        else if (mb.enabled) Call(mb, "OnEnable", null);
                    }
                    else if (mb.awoken)
                    {
                        if (mb.enabled) Call(mb, "OnDisable", null);
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return methods[key] = found;
        }

        static MethodInfo Message(MonoBehaviour mb, string name, object value)
        {
            return (value != null ? FindMethod(mb.GetType(), name, 1) : null) ?? FindMethod(mb.GetType(), name, 0)
                ?? (value == null ? FindMethod(mb.GetType(), name, 1) : null);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        /// <summary>Calls a message method by name, as the engine does; false when the object has none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            var m = Message(mb, name, value);
            if (m == null) return false;
            var r = Invoke(mb, m, value);
            if (r is IEnumerator e && !mb.destroyed) mb.StartCoroutine(e);
            return true;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static Object Clone(Object original, Transform parent, bool place = false, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
        {
            var sourceGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = CopyTree(sourceGo, map);
            copy.name = sourceGo.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component c) CopyFields(c, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (place) { copy.transform.position = position; copy.transform.rotation = rotation; }
            if (!loading && copy.InScene) ApplyActivation(copy.Subtree(true).Select(g => new KeyValuePair<GameObject, bool>(g, false)).ToList());
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, true) { tag = source.tag, layer = source.layer };
            go.active = source.activeSelf;
            map[source] = go;
            go.components.Clear();
            foreach (var c in source.components)
            {
                var cc = (Component)c.ShallowCopy();
                cc.go = go;
                if (cc is MonoBehaviour mb) { mb.awoken = mb.started = false; mb.routines = new List<Coroutine>(); }
                if (cc is Transform t) { go.transformField = t; t.parentField = null; t.children = new List<Transform>(); }
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(object target, Dictionary<object, object> map)
        {
            for (var t = target.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.FieldType.IsPrimitive && f.FieldType != typeof(string))
                        f.SetValue(target, CopyValue(f.GetValue(target), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is Delegate) return value;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Object) return value;
            var type = value.GetType();
            if (value is Array array)
            {
                var a = (Array)array.Clone();
                map[value] = a;
                for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(array.GetValue(i), map), i);
                return a;
            }
            if (value is IList list && type.IsGenericType)
            {
                var l = (IList)Activator.CreateInstance(type);
                map[value] = l;
                foreach (var item in list) l.Add(CopyValue(item, map));
                return l;
            }
            if (type.IsValueType) return value;
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is IEnumerable) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var o = Activator.CreateInstance(type);
                map[value] = o;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(o, CopyValue(f.GetValue(value), map));
                return o;
            }
            return value;
        }
    }
}
