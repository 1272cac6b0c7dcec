// Stand-in for the Unity engine, written for this project: the frame loop on a simulated clock,
// coroutines, invokes, scene loading, Time and Input, and Host, the part that the host program plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The stand-in's own: what the host program does in place of Unity's player.</summary>
    public static class Host
    {
        /// <summary>Registers the code that builds a scene's objects and sets their fields.</summary>
        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;

        /// <summary>Keeps an object out of every scene; its clones join the running scene.</summary>
        public static GameObject MakePrefab(GameObject original)
        {
            original.prefab = true;
            return original;
        }

        /// <summary>Clears the world and the clock, opens the PlayerPrefs (null keeps them in memory only) and loads the first scene.</summary>
        public static void Start(string firstScene, string playerPrefsFile = null)
        {
            foreach (var root in Engine.roots.ToArray()) Engine.Destroy(root);
            Engine.roots.Clear();
            Engine.routines.Clear();
            Engine.invokes.Clear();
            Engine.pressed.Clear();
            Engine.time = 0;
            Engine.frame = 0;
            PlayerPrefs.Open(playerPrefsFile);
            Engine.Load(firstScene);
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float deltaTime) => Engine.Step(deltaTime);

        /// <summary>The key reads as pressed down in the next frame.</summary>
        public static void Press(KeyCode key) => Engine.pressed.Add(key);
    }

    internal static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double at; }
        internal class Scheduled { public MonoBehaviour owner; public string method; public double at; public float repeat; }

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Scheduled> invokes = new List<Scheduled>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static string activeScene, pendingScene;
        internal static bool building;
        internal static double time;
        internal static float delta;
        internal static int frame;
        const double Margin = 1e-6;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Say(string kind, object text) => Console.WriteLine("[" + kind + "] " + text);

        /// <summary>Calls a script's own method by name, private ones included, as Unity does.</summary>
        internal static void Call(MonoBehaviour target, string name)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            // In this stub a message declared as IEnumerator is only called, so its body never
            // runs; Unity runs such a Start as a coroutine. A method with parameters is not found
            // by this lookup.
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToArray().SelectMany(child => Tree(child.gameObject)));

        static GameObject Root(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent is not null) t = t.parent;
            return t.gameObject;
        }

        /// <summary>Objects that the lifecycle reaches: not prefabs, not still being built.</summary>
        internal static bool Live(GameObject go) => !building && !Root(go).prefab;

        internal static IEnumerable<GameObject> Objects() => roots.ToArray().Where(r => !r.prefab).SelectMany(Tree);

        static MonoBehaviour[] Behaviours() => Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        internal static void Sync(GameObject go)
        {
            if (!Live(go)) return;
            foreach (var g in Tree(go).ToArray())
                foreach (var behaviour in g.components.OfType<MonoBehaviour>().ToArray()) behaviour.Sync();
        }

        /// <summary>
        /// Here destruction takes effect at once and sends only OnDisable. Unity defers it to the
        /// end of the frame and also calls OnDestroy.
        /// </summary>
        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var g in Tree(go).ToArray())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            Sync(go);
            if (go.transform.parent is null) roots.Remove(go);
            else go.transform.parent.children.Remove(go.transform);
        }

        internal static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.offset = original.transform.offset;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.onEnableCalled = behaviour.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children) copy.transform.Adopt(CloneTree(child.gameObject, map).transform);
            return copy;
        }

        /// <summary>Points each field of the clones that referred into the original tree at the clone's counterpart; arrays are copied.</summary>
        internal static void Repoint(Dictionary<Object, Object> map)
        {
            foreach (var clone in map.Values.OfType<Component>().Where(c => c is not Transform))
                for (Type t = clone.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        if (value is Array array)
                        {
                            array = (Array)array.Clone();
                            for (int i = 0; i < array.Length; i++)
                                if (array.GetValue(i) is Object item && map.TryGetValue(item, out Object mapped)) array.SetValue(mapped, i);
                            field.SetValue(clone, array);
                        }
                        else if (value is Object reference && map.TryGetValue(reference, out Object target)) field.SetValue(clone, target);
                    }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame + 1;
            // Only WaitForSeconds delays by time here; anything else yielded, a nested IEnumerator
            // included, resumes the next frame. Unity waits for a nested one to finish.
            routine.at = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float repeat) =>
            invokes.Add(new Scheduled { owner = owner, method = method, at = time + delay, repeat = repeat });

        /// <summary>Ends the coroutines and pending invokes of a behaviour whose object is deactivated or destroyed.</summary>
        internal static void Stop(MonoBehaviour owner)
        {
            routines.RemoveAll(r => ReferenceEquals(r.owner, owner));
            invokes.RemoveAll(s => ReferenceEquals(s.owner, owner));
        }

        internal static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            delta = deltaTime;
            (down, pressed) = (pressed, down);
            pressed.Clear();

            MonoBehaviour[] starting;
            while ((starting = Behaviours().Where(b => b.onEnableCalled && !b.started).ToArray()).Length > 0)
                foreach (var behaviour in starting.Where(b => b.onEnableCalled && !b.started))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            // Update is the only per-frame message in this stub; Unity also calls FixedUpdate and
            // LateUpdate, which never run here.
            foreach (var behaviour in Behaviours())
                if (behaviour.started && behaviour.onEnableCalled) Call(behaviour, "Update");
            foreach (var scheduled in invokes.ToArray())
            {
                if (!invokes.Contains(scheduled) || time + Margin < scheduled.at) continue;
                if (scheduled.repeat > 0) scheduled.at += scheduled.repeat;
                else invokes.Remove(scheduled);
                Call(scheduled.owner, scheduled.method);
            }
            foreach (var routine in routines.ToArray())
                if (routines.Contains(routine) && frame >= routine.frame && time + Margin >= routine.at) Advance(routine);

            down.Clear();
            if (pendingScene != null) Load(pendingScene);
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene and wakes it.</summary>
        internal static void Load(string name)
        {
            pendingScene = null;
            foreach (var root in roots.ToArray().Where(r => !r.kept))
            {
                if (root.prefab) roots.Remove(root);
                else Destroy(root);
            }
            activeScene = name;
            Say("scene", name);
            building = true;
            // In this stub a scene name that was never registered throws here; Unity logs an error
            // and loads nothing.
            try { scenes[name](); }
            finally { building = false; }
            foreach (var root in roots.ToArray()) Sync(root);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime => Engine.delta;
        public static float time => (float)Engine.time;
    }

    /// <summary>
    /// This stub has only these keys, so Player's key command rejects any other name; Unity's
    /// KeyCode has many more.
    /// </summary>
    public enum KeyCode { None, Space, E, H }

    public static class Input
    {
        /// <summary>True in the one frame after the host presses the key.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
