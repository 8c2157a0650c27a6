// Stand-in for the Unity engine, not Unity's code: the host that plays Unity's part (scenes, frames,
// input, coroutines, destroys), written from the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // Scene builders by build index, as in Unity's build settings.
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        // Set when the game calls Application.Quit.
        public static bool QuitAsked { get; internal set; }

        public static void Frame(float deltaTime = 0.02f) => World.Frame(deltaTime);
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Ceiling(seconds / 0.02f - 1e-3); frames > 0; frames--) Frame();
        }

        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
            Input.held.Add(key);
        }
        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }
        public static void Axis(string name, float value) => Input.axes[name] = value;
        public static void Mouse(Vector3 screenPoint) => Input.mousePosition = screenPoint;

        public static void Reset() => World.Reset();

        // Takes a built tree out of the scene, so that it is never found or updated, only copied.
        public static GameObject Prefab(GameObject tree)
        {
            tree.transform.Orphan();
            tree.prefab = true;
            foreach (var g in tree.Tree()) World.objects.Remove(g);
            return tree;
        }
    }

    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool building;
        internal static int frame, scene, pending = -1;
        internal static double time;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Frame(float deltaTime)
        {
            if (pending >= 0) Load();
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started))
                if (Ready(b)) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs once a frame, whatever the frame's length; Unity runs it zero or
            // more times at a fixed step.
            foreach (var b in Behaviours()) if (b.started && Ready(b)) Call(b, "FixedUpdate");
            foreach (var b in Behaviours()) if (b.started && Ready(b)) Call(b, "Update");
            foreach (var a in FindAll<Animator>()) if (a.enabled) a.normalizedTime += Time.deltaTime * a.speed;
            foreach (var r in routines.ToArray()) if (!r.done && r.frame != frame && r.Due()) Step(r);
            routines.RemoveAll(r => r.done);
            foreach (var o in doomed.ToArray())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c && !c.destroyed)
                {
                    Retire(c);
                    c.gameObject.components.Remove(c);
                }
            }
            doomed.Clear();
            Screen.Apply();
            Input.down.Clear();
            Input.up.Clear();
        }

        static List<MonoBehaviour> Behaviours() => objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().ToList();
        static bool Ready(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        // Every object not kept by DontDestroyOnLoad goes, the scene's builder runs, then the new
        // scene wakes in creation order.
        static void Load()
        {
            scene = pending;
            pending = -1;
            foreach (var g in objects.ToArray()) if (!g.transform.Root().gameObject.kept) Kill(g);
            building = true;
            // A build index with no builder leaves an empty scene; Unity refuses to load a scene
            // missing from the build settings.
            try { if (Host.Scenes.TryGetValue(scene, out var build)) build(); }
            finally { building = false; }
            Wake(objects.ToArray());
        }

        /// <summary>
        /// Only Awake is sent; Unity would call OnEnable right after, and this host never sends
        /// OnEnable, OnDisable or OnDestroy.
        /// </summary>
        internal static void Wake(IEnumerable<GameObject> gameObjects)
        {
            // While a scene builder runs, AddComponent defers Awake until the builder returns,
            // whereas Unity calls Awake inside AddComponent.
            if (building) return;
            foreach (var g in gameObjects.ToArray())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.awoken && !b.destroyed && g.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
        }

        static void Kill(GameObject root)
        {
            foreach (var g in root.Tree().ToArray())
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (var c in g.components) Retire(c);
            }
            root.transform.Orphan();
        }

        static void Retire(Component c)
        {
            c.destroyed = true;
            (c as MonoBehaviour)?.StopAllCoroutines();
        }

        internal static T Find<T>() where T : Object => FindAll<T>().FirstOrDefault();
        internal static IEnumerable<T> FindAll<T>() =>
            objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<T>();

        // Calls a method by name whatever its access; with no value it takes none.
        internal static bool Call(Component target, string name, object value = null, bool message = false)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name + message), out var method))
            {
                for (var t = type; method == null && t != null && t.Assembly != typeof(World).Assembly; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= (message ? 1 : 0));
                methods[(type, name + message)] = method;
            }
            if (method == null) return false;
            var args = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            routines.Add(r);
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            r.frame = frame;
            if (!r.routine.MoveNext()) r.done = true;
            else if (!r.done && (r.wait = r.routine.Current) is WaitForSeconds wait) r.until = time + wait.seconds;
        }

        // Copies the tree with all its components; references inside the tree point at the copies.
        internal static GameObject Clone(GameObject original, Transform parent, Vector3 position)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = Copy(original, map);
            foreach (var pair in map)
            {
                if (!(pair.Value is Component copy)) continue;
                for (var t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(copy, mapped);
            }
            root.transform.Orphan();
            root.name = original.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            else root.transform.position = position;
            if (root.activeInHierarchy) Wake(root.Tree());
            return root;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            copy.components.Clear();
            foreach (var c in original.components)
            {
                // Every field is copied and lists or arrays are shared with the original; Unity's
                // Instantiate copies only serialized fields, with fresh collections.
                var k = c.Copy();
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.Attach(k);
                map[c] = k;
            }
            copy.transform = (Transform)map[original.transform];
            copy.transform.children = new List<Transform>();
            foreach (var child in original.transform.children) copy.transform.Adopt(Copy(child.gameObject, map).transform);
            return copy;
        }

        internal static void Reset()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            routines.Clear();
            doomed.Clear();
            pending = -1;
            scene = frame = 0;
            time = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.Reset();
            Screen.Reset();
            AudioListener.volume = 1;
            Cursor.visible = true;
            Display.main.systemHeight = 1080;
            Host.QuitAsked = false;
            Host.Scenes.Clear();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;

        /// <summary>
        /// A WaitForEndOfFrame, like null, resumes in a later frame, whereas Unity resumes it at
        /// the end of the same frame.
        /// </summary>
        internal bool Due() => wait switch
        {
            WaitForSeconds _ => World.time + 1e-5 >= until,
            WaitUntil w => w.predicate(),
            Coroutine c => c.done,
            _ => true,
        };
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
