// Stand-in for the Unity engine's player loop, coroutines and yield instructions (not the real engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waitFor;
        internal double resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    // Simulated time and the frame loop; the host calls Step/Run, tests call Reset between cases.
    public static class Engine
    {
        public static float FrameTime = 1f / 30;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double now;
        static int frame;

        public static void Reset()
        {
            foreach (var root in roots)
                foreach (var t in root.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                }
            roots.Clear();
            coroutines.Clear();
            now = 0;
            frame = 0;
            Time.time = Time.deltaTime = 0;
        }

        public static void Run(float seconds)
        {
            double end = now + seconds - 1e-6;
            while (now < end) Step();
        }

        // One frame: Start (first time), Update, FixedUpdate, LateUpdate, then the coroutines.
        public static void Step()
        {
            frame++;
            now += FrameTime;
            Time.time = (float)now;
            Time.deltaTime = FrameTime;
            var live = new List<MonoBehaviour>();
            foreach (var root in roots.ToArray()) Collect(root, live);
            foreach (var m in live)
                if (m.live && !m.started) { m.started = true; Call(m, "Start"); }
            // Unity runs FixedUpdate on its own fixed timestep, zero or more times per frame and
            // before Update; this stub calls it exactly once per frame, after Update and before
            // LateUpdate.
            foreach (var name in new[] { "Update", "FixedUpdate", "LateUpdate" })
                foreach (var m in live)
                    if (m.live && m.started) Call(m, name);
            // Unity resumes coroutines waiting on null or WaitForSeconds after Update and before
            // LateUpdate, and WaitForEndOfFrame at the end of the same frame; here every coroutine
            // advances after LateUpdate, and anything other than a WaitForSeconds, a Coroutine or
            // a WWW, WaitForEndOfFrame included, resumes on a later frame because of the lastFrame
            // check.
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.lastFrame == frame) continue;
                // Like Unity, a coroutine stops when its owner's object is no longer active in the hierarchy.
                if (!c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
                bool ready = c.waitFor switch
                {
                    WaitForSeconds _ => now >= c.resumeAt - 1e-6,
                    Coroutine other => other.done,
                    WWW www => www.Wait(),
                    _ => true,
                };
                if (ready) Advance(c);
            }
        }

        // The host's own text for a component of a game script (null = none).
        public static Func<Component, string> DumpNote;

        // Every active object by path, one a line, with the text of its enabled components (a label's text).
        public static string Dump()
        {
            var sb = new StringBuilder();
            foreach (var root in roots) Dump(root, "", sb);
            return sb.ToString();
        }

        static void Dump(GameObject go, string prefix, StringBuilder sb)
        {
            if (!go.active) return;
            string path = prefix + go.name;
            sb.Append(path);
            foreach (var c in go.components)
            {
                string text = c is Behaviour b && !b.enabled ? null : c.DumpText() ?? DumpNote?.Invoke(c);
                if (text != null) sb.Append(": ").Append(text);
            }
            sb.Append('\n');
            foreach (var child in go.transform.children) Dump(child.gameObject, path + "/", sb);
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.active) return;
            foreach (var c in go.components) if (c is MonoBehaviour m) list.Add(m);
            foreach (var child in go.transform.children) Collect(child.gameObject, list);
        }

        // Runs Awake/OnEnable/OnDisable as the object's activity in the hierarchy changed.
        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour m)) continue;
                if (!m.awoken && go.activeInHierarchy) { m.awoken = true; Call(m, "Awake"); }
                Sync(m);
            }
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Sync(MonoBehaviour m)
        {
            bool live = m.awoken && m.enabled && m.gameObject.activeInHierarchy;
            if (live == m.live) return;
            m.live = live;
            Call(m, live ? "OnEnable" : "OnDisable");
        }

        static void Call(MonoBehaviour m, string name)
        {
            var key = (m.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method != null && Call(m, method, null) is IEnumerator routine) m.StartCoroutine(routine);
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            for (var t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= 1) return m;
            return null;
        }

        // As Unity, an exception in a script is logged and the frame goes on.
        internal static object Call(object target, MethodInfo method, object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs as a sub-coroutine.
        static void Advance(Coroutine c)
        {
            c.lastFrame = frame;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); break; }
                if (!more) { c.stack.Pop(); continue; }
                if (top.Current is IEnumerator sub) { c.stack.Push(sub); continue; }
                c.waitFor = top.Current;
                if (c.waitFor is WaitForSeconds w) c.resumeAt = now + w.seconds;
                return;
            }
            Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            c.stack.Clear();
            coroutines.Remove(c);
        }
    }
}
