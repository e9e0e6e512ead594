// Stand-in for the Unity engine (UnityEngine): the frame loop, scenes, messages, coroutines and
// the static services (Time, Application, Debug, Input, Screen, GUI). The class Engine is the
// host's side: it registers scene builders, gives input, steps frames and reads what was drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object waiting;
        internal double resumeAt;
        internal int frame;
        internal string name;
    }

    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<MonoBehaviour> deferred;
        static string pendingScene;
        internal static int frame;
        internal static double now;

        /// <summary>Where the engine and the stand-ins print: [log], [error], [scene] and the rest.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static readonly List<string> GuiLines = new List<string>();
        public const float FrameTime = 1f / 30f;

        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }
        public static void MarkAsset(GameObject prefab) { prefab.asset = true; Changed(); }
        static int version, cachedVersion = -1;
        static List<GameObject> active;
        internal static List<Collider> colliders;
        /// <summary>Marks that the scene's objects, components or active states changed.</summary>
        internal static void Changed() { version++; }
        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.IsAsset).ToList(); }
        /// <summary>The scene's active objects, kept until the next change.</summary>
        public static List<GameObject> ActiveObjects()
        {
            if (cachedVersion != version)
            {
                active = objects.Where(g => !g.destroyed && !g.IsAsset && g.activeInHierarchy).ToList();
                colliders = active.SelectMany(g => g.components.OfType<Collider>()).ToList();
                cachedVersion = version;
            }
            return active;
        }
        public static string PathOf(GameObject g) { return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }

        /// <summary>Clears the game clock and every object; static game state stays.</summary>
        public static void Reset()
        {
            DestroyAll();
            GuiLines.Clear();
            frame = 0; now = 0; pendingScene = null; SceneName = null; QuitRequested = false;
        }

        /// <summary>Loads a scene at once, as at the start of the game.</summary>
        public static void LoadScene(string name) { pendingScene = name; LoadPending(); }

        public static void Touch(Vector3 screenPoint)
        {
            Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(screenPoint.x, screenPoint.y) } };
            Input.mousePosition = screenPoint;
        }
        public static void Key(KeyCode key) { Input.keys.Add(key); }
        public static void Pause(bool paused)
        {
            foreach (var g in ActiveObjects()) Send(g, "OnApplicationPause", paused, true, false);
        }
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !QuitRequested; n--) Step();
        }

        public static void Step()
        {
            frame++;
            // The clock advances a fixed thirtieth of a second per step and deltaTime never
            // changes, unlike Unity, where both follow the real frame time.
            now = frame / 30.0;
            Time.time = (float)now;
            Time.deltaTime = FrameTime;
            RunStarts();
            // Physics is stepped once per frame by the frame time, unlike Unity, which runs
            // physics zero or more times per frame at its fixed timestep.
            Physics.Step(FrameTime);
            Call("Update");
            Tick();
            foreach (var g in ActiveObjects())
            {
                foreach (var a in g.components.OfType<Animation>().ToList()) a.Tick(FrameTime);
                foreach (var a in g.components.OfType<Animator>().ToList()) a.Tick(FrameTime);
            }
            RunStarts();
            Call("LateUpdate");
            GuiLines.Clear();
            // OnGUI runs once per frame and GuiLines keeps only that pass's lines, unlike Unity,
            // which calls OnGUI several times per frame, once per GUI event.
            Call("OnGUI");
            Input.touches = new Touch[0];
            Input.keys.Clear();
            EndOfFrame();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(b => b.enabled && b.awoken).ToList();
        }
        static void RunStarts()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in fresh)
                    if (!b.started && !b.destroyed) { b.started = true; Invoke(b, "Start", null); }
        }
        static void Call(string message)
        {
            foreach (var b in Live()) if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Invoke(b, message, null);
        }

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            var key = (type, name, withArgument);
            if (methods.TryGetValue(key, out var found)) return found;
            MethodInfo best = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && best == null; t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToList();
                best = all.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? all.FirstOrDefault(m => m.GetParameters().Length <= 1);
            }
            return methods[key] = best;
        }

        /// <summary>Calls a method of the behaviour as the engine does: a script's exception is printed and the frame goes on.</summary>
        internal static bool Invoke(MonoBehaviour b, string name, object argument, bool hasArgument = false)
        {
            var m = FindMethod(b.GetType(), name, hasArgument);
            if (m == null) return false;
            var ps = m.GetParameters();
            if (ps.Length == 1 && argument != null && !ps[0].ParameterType.IsInstanceOfType(argument)) return false;
            try
            {
                object result = m.Invoke(b, ps.Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e) { Error(b, name, e.InnerException); }
            return true;
        }
        static void Error(MonoBehaviour b, string name, Exception e)
        {
            Output("[error] " + e.GetType().Name + ": " + e.Message + " (" + b.GetType().Name + "." + name + ")");
        }

        internal static void Send(GameObject g, string name, object argument, bool hasArgument, bool requireReceiver)
        {
            // Messages to an inactive object are dropped silently.
            if (!g.activeInHierarchy) return;
            bool received = false;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                received |= Invoke(b, name, argument, hasArgument);
            if (!received && requireReceiver) Output("[error] SendMessage " + name + " has no receiver! (" + g.name + ")");
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (deferred != null) { deferred.Add(b); return; }
            if (b.destroyed || b.gameObject.IsAsset || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Changed(); Invoke(b, "Awake", null); }
            if (b.enabled && !b.destroyed) Invoke(b, "OnEnable", null);
        }
        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            var behaviours = Subtree(g).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            // Deactivation sends no OnDisable here, unlike Unity; it only ends the coroutines of
            // the subtree's behaviours, which Unity also stops.
            if (nowActive) { foreach (var b in behaviours) if (b.gameObject.activeInHierarchy) Wake(b); }
            else foreach (var c in coroutines.Where(c => behaviours.Contains(c.owner))) c.done = true;
        }
        static List<GameObject> Subtree(GameObject g)
        {
            var all = new List<GameObject> { g };
            foreach (var t in g.transform.children) all.AddRange(Subtree(t.gameObject));
            return all;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine, frame = frame };
            if (!owner.gameObject.activeInHierarchy)
            {
                Output("[error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Error(c.owner, "coroutine", e); return; }
            c.waiting = c.routine.Current;
            c.frame = frame;
            if (c.waiting is WaitForSeconds w) c.resumeAt = now + w.seconds;
        }
        static void Tick()
        {
            foreach (var i in invokes.ToList())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (now + 1e-6 < i.due) continue;
                i.due += i.rate;
                Invoke(i.owner, i.method, null);
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
                bool ready;
                if (c.waiting is WaitForSeconds) ready = now + 1e-6 >= c.resumeAt;
                else if (c.waiting is Coroutine other) ready = other.done;
                else ready = c.frame < frame;
                if (ready) Advance(c);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null) destroys.Add(new KeyValuePair<Object, double>(obj, now + delay));
        }
        static void EndOfFrame()
        {
            foreach (var d in destroys.ToList())
            {
                if (d.Value > now + 1e-6) continue;
                destroys.Remove(d);
                // A Transform passed to Destroy is removed like any other component, while Unity
                // refuses to destroy a Transform and logs an error.
                if (d.Key is GameObject g) Remove(g);
                else if (d.Key is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); Changed(); }
            }
            LoadPending();
        }
        static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            Changed();
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            foreach (var o in Subtree(g))
            {
                // No OnDisable or OnDestroy is sent to the destroyed behaviours, unlike Unity,
                // which calls both.
                MarkDestroyed(o);
                objects.Remove(o);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }
        static void LoadPending()
        {
            if (pendingScene == null || QuitRequested) return;
            string name = pendingScene;
            pendingScene = null;
            DestroyAll();
            SceneName = name;
            Output("[scene] " + name);
            if (!builders.TryGetValue(name, out var build)) { Output("[error] Level '" + name + "' couldn't be loaded"); return; }
            deferred = new List<MonoBehaviour>();
            try { build(); }
            finally { WakeDeferred(); }
        }
        /// <summary>Awake and OnEnable for the behaviours held back while a scene or a copy was put together.</summary>
        static void WakeDeferred()
        {
            var woken = deferred;
            deferred = null;
            foreach (var b in woken) Wake(b);
        }
        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
        }
        static void DestroyAll()
        {
            foreach (var g in objects) MarkDestroyed(g);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); Physics.contacts.Clear();
            Changed();
        }
        internal static void RequestLoad(string name) { pendingScene = name; }

        /// <summary>Instantiate: copies the hierarchy, its components and their fields; references into the original point into the copy.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            bool outer = deferred != null;
            if (!outer) deferred = new List<MonoBehaviour>();
            var copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            // The copy is always made active, unlike Unity, where a copy of an inactive original
            // stays inactive.
            copy.active = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (!outer) WakeDeferred();
            return copy;
        }
        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            if (parent != null) g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(g);
                g.components.Add(copy);
                map[c] = copy;
                if (copy is MonoBehaviour mb) deferred.Add(mb);
            }
            foreach (var t in source.transform.children) CopyTree(t.gameObject, g.transform, map);
            return g;
        }
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // Every instance field, public or private, serialized or not, is copied and ICloneable
            // values such as arrays are cloned, while Unity copies only serialized fields; the
            // walk stops at MonoBehaviour, so a script's enabled flag is not copied and a copy of
            // a disabled script starts enabled, unlike Unity.
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v != null && map.TryGetValue(v, out var inCopy)) v = inCopy;
                    else if (v is ICloneable cloneable && !(v is string)) v = cloneable.Clone();
                    f.SetValue(to, v);
                }
            if (to is Animation a) a.Rebind();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void Quit() { if (!Engine.QuitRequested) Engine.Output("[quit]"); Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Engine.Output("[url] " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output("[log] " + message); }
        public static void LogError(object message) { Engine.Output("[error] " + message); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed string on every run, unlike Unity, where the value comes from the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "a1b2c3d4e5f60718"; } }
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// A key given through Engine.Key reads as held only until the end of that frame, since
        /// Step clears the set, while Unity's GetKey stays true as long as the key is down.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed screen size and density here, unlike Unity, which reports the display's own.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static float dpi { get { return 480f; } }
    }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public Font font;
        public int fontSize;
    }

    public static class GUI
    {
        /// <summary>
        /// Only the text is recorded; position and style are ignored and nothing is drawn, unlike
        /// Unity.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Engine.GuiLines.Add("[gui] " + text); }
        public static void DrawTexture(Rect position, Texture image)
        {
            Engine.GuiLines.Add("[gui] texture " + (image == null ? "none" : image.name) + " width " + position.width);
        }
    }
}
