// Stand-in for the Unity engine's player loop: the host's side (frames, key presses, the Resources folder), messages, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>What Unity does as the host and has no public name for: frames, key presses, the Resources folder.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static int frame;
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The folder that Resources reads.</summary>
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Presses a key for the next frame.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }

        /// <summary>Sets how far the animator's current state has played, as its clip would.</summary>
        public static void SetNormalizedTime(Animator animator, float time) { animator.state.normalizedTime = time; }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            // deltaTime here is never capped, while Unity limits it to Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down.Clear();
            Input.down.UnionWith(pressed);
            pressed.Clear();
            var live = Live<Behaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live)
                if (!b.started && b) { b.started = true; Send(b, "Start"); }
            foreach (var b in live)
                if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var co in routines.ToArray())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { routines.Remove(co); continue; }
                if (co.frame == frame) continue;
                if ((co.wait -= Time.deltaTime) > 0) continue;
                if (!Step(co)) routines.Remove(co);
            }
            DG.Tweening.ShortcutExtensions.Tick(Time.deltaTime);
            Flush();
        }

        /// <summary>Destroys every object, kept ones too, and forgets the frame's state: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in roots.ToArray()) DestroyNow(go);
            routines.Clear();
            doomed.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            Time.timeScale = 1;
        }

        internal static void Flush()
        {
            while (doomed.Count > 0)
            {
                var list = doomed.ToArray();
                doomed.Clear();
                foreach (var o in list)
                {
                    if (o is GameObject go) DestroyNow(go);
                    else if (o is Component c && c) { Retire(c); c.gameObject.components.Remove(c); }
                }
            }
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var c in go.components) Retire(c);
            foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
            go.destroyed = true;
        }

        static void Retire(Component c)
        {
            Sleep(c);
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
        }

        internal static bool Step(Coroutine co)
        {
            if (!co.routine.MoveNext()) return false;
            // Anything yielded other than WaitForSeconds resumes on the next frame here, a yielded
            // coroutine included; Unity waits for a yielded coroutine to finish.
            co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        /// <summary>Calls the named message on the component, private and inherited ones too.</summary>
        internal static bool Send(Component c, string name, object arg = null)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            Invoke(m, c, m.GetParameters().Length == 1 ? new[] { arg } : null);
            return true;
        }

        internal static void Call(Object target, string method, string arg)
        {
            var m = target.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            Invoke(m, target, arg == null ? null : new[] { Prefab.Parse(arg, m.GetParameters()[0].ParameterType) });
        }

        /// <summary>Calls the method; what it throws comes out as itself.</summary>
        static void Invoke(MethodInfo m, object target, object[] args)
        {
            // An exception from Awake, Start, Update or a coroutine leaves Frame here and skips
            // the rest of that frame; Unity logs such exceptions and carries on.
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !b.onEnabled && c) { b.onEnabled = true; Send(c, "OnEnable"); }
        }

        internal static void Sleep(Component c)
        {
            if (c is Behaviour b && b.onEnabled) { b.onEnabled = false; Send(c, "OnDisable"); }
        }

        internal static void Propagate(GameObject go, bool on, bool top)
        {
            if (!top && !go.activeSelf) return;
            foreach (var c in go.components.ToArray()) if (on) Wake(c); else Sleep(c);
            foreach (var child in go.transform.children.ToArray()) Propagate(child.gameObject, on, false);
        }

        internal static void Walk(GameObject go, bool activeOnly, Action<Component> visit)
        {
            if (activeOnly && !go.activeSelf) return;
            foreach (var c in go.components.ToArray()) if (c) visit(c);
            foreach (var child in go.transform.children.ToArray()) Walk(child.gameObject, activeOnly, visit);
        }

        /// <summary>Components of type T on the scene's active objects, in hierarchy order.</summary>
        internal static List<T> Live<T>()
        {
            return roots.ToArray().SelectMany(go => go.GetComponentsInChildren<T>()).ToList();
        }

        /// <summary>Brings an object built outside the scene into it: its components wake as a scene's do.</summary>
        internal static void Enter(GameObject go)
        {
            Walk(go, false, c => c.gameObject.inScene = true);
            roots.Add(go);
            if (go.activeSelf) Propagate(go, true, true);
        }

        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = CloneShell(source, null, map);
            foreach (var pair in map.ToArray()) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            return copy;
        }

        static GameObject CloneShell(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false, source.transform is RectTransform);
            map[source] = copy;
            copy.activeSelfValue = source.activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            var t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localScale = source.transform.localScale;
            t.rotation = source.transform.rotation;
            if (parent != null) t.SetParent(parent, false);
            map[source.transform] = t;
            foreach (var c in source.components)
                if (!(c is Transform)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in source.transform.children) CloneShell(child.gameObject, t, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in Prefab.Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return o != null && map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
                case UnityEvent e:
                    var ev = (UnityEvent)Activator.CreateInstance(e.GetType());
                    foreach (var call in e.calls) ev.calls.Add(new PersistentCall { target = (Object)CopyValue(call.target, map), method = call.method, arg = call.arg });
                    return ev;
                default: return value;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>
    /// Only these keys exist, numbered in declaration order, unlike Unity's KeyCode, where A is 97.
    /// </summary>
    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, Return }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        /// <summary>
        /// Returns every root, including kept ones that LoadScene spares; Unity holds
        /// DontDestroyOnLoad objects in a separate scene, outside the active scene's roots.
        /// </summary>
        public GameObject[] GetRootGameObjects() { return Host.roots.ToArray(); }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName)
        {
            // Loading happens at once here: old roots are destroyed and sceneLoaded fires before
            // LoadScene returns, while Unity completes a scene load in the next frame.
            foreach (var go in Host.roots.ToArray()) if (!go.kept) Host.DestroyNow(go);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
