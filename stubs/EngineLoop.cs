// Stand-in for the Unity engine (its player loop and UnityEngine.Time): a plain replacement so the game scripts build and run without Unity; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// Stand-in's own frame loop, driven by the program instead of by a player. Each Frame():
    /// advances Time, runs Starts, Updates and coroutines, then pending Destroys, then a pending
    /// scene load. Exceptions from engine-called code are printed to stderr and kept in errors.
    /// </summary>
    public static class EngineLoop
    {
        public static float frameTime = 1f / 30f;
        public static List<Exception> errors = new List<Exception>();

        internal static readonly List<Component> all = new List<Component>();   // every component not destroyed (assets too), creation order
        internal static List<GameObject> roots = new List<GameObject>();        // roots of the loaded scene
        internal static string sceneName = "";
        internal static string pendingLoad;
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.realtimeSinceStartup += frameTime;
            Time.frameCount++;

            // Start: only behaviours awoken before this frame began.
            var toStart = new List<MonoBehaviour>();
            foreach (var c in all)
                if (c is MonoBehaviour b && b.m_Awoken && !b.m_Started) toStart.Add(b);
            foreach (var b in toStart)
                if (!b.m_Started && b.enabled && b.Live)
                {
                    b.m_Started = true;
                    if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }

            for (int i = 0, n = all.Count; i < n; i++)
                if (all[i] is MonoBehaviour b && b.m_Started && b.enabled && b.Live) Send(b, "Update");

            for (int i = 0, n = coroutines.Count; i < n; i++)
            {
                var c = coroutines[i];
                if (c.done || c.lastFrame >= Time.frameCount) continue;
                if (!c.owner.Live) { c.done = true; continue; }
                if (c.waiting)
                {
                    if (Time.deltaTime <= 0f) continue;
                    c.elapsed += Time.deltaTime;
                    if (c.elapsed + 1e-4 < c.wait) continue;
                }
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);

            if (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
                Cleanup();
            }

            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                Load(name);
            }
        }

        /// <summary>Runs frames until that much unscaled time has passed (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameTime - 1e-4));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>
        /// For test isolation: drops the loaded scene and all its objects (they now == null) without
        /// building anything, clears the pending load and destroys, resets Time and clears errors.
        /// Assets made with GameObject.Prefab and SceneManager.builders are kept.
        /// </summary>
        public static void Reset()
        {
            foreach (var r in roots) MarkTree(r);
            roots = new List<GameObject>();
            coroutines.Clear();
            Cleanup();
            sceneName = "";
            pendingLoad = null;
            pendingDestroy.Clear();
            building = false;
            Time.timeScale = 1f;
            Time.deltaTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            errors.Clear();
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.components.Add(c);
            all.Add(c);
        }

        /// <summary>
        /// After a change of active state: Awake for every component now active for the first time
        /// (unless a scene is being built), in creation order; then coroutines of objects no longer
        /// active stop. Components already queued by an outer call keep their turn, so an Awake
        /// that activates something awakens only what it activated.
        /// </summary>
        internal static void Refresh()
        {
            if (!building)
            {
                var pending = new List<MonoBehaviour>();
                foreach (var c in all)
                    if (c is MonoBehaviour b && !b.m_Awoken && !b.m_Queued && b.Live)
                    {
                        b.m_Queued = true;
                        pending.Add(b);
                    }
                foreach (var b in pending)
                {
                    b.m_Queued = false;
                    if (b.m_Awoken || !b.Live) continue;
                    b.m_Awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (var c in coroutines)
                if (!c.owner.Live) c.done = true;
        }

        public static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
            errors.Add(e);
        }

        internal static object Send(MonoBehaviour b, string message)
        {
            var method = FindMethod(b.GetType(), message);
            if (method == null) return null;
            try { return method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Report(e); return null; }
        }

        /// <summary>Most derived parameterless instance method of that name, any visibility, declared below MonoBehaviour.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
            return s_Methods[(type, name)] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.Live)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, name);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.waiting = false;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { c.done = true; return; }
            if (c.routine.Current is WaitForSeconds w)
            {
                c.waiting = true;
                c.wait = w.m_Seconds;
                c.elapsed = 0;
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            switch (o)
            {
                case GameObject g:
                    var p = g.transform.m_Parent;
                    if (p is object) p.m_Children.Remove(g.transform);
                    else roots.Remove(g);
                    MarkTree(g);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not allowed.");
                    break;
                case Component c:
                    c.m_GameObject.components.Remove(c);
                    c.m_Destroyed = true;
                    break;
                default:
                    o.m_Destroyed = true;
                    break;
            }
        }

        static void MarkTree(GameObject g)
        {
            g.m_Destroyed = true;
            foreach (var c in g.components) c.m_Destroyed = true;
            foreach (var t in g.transform.m_Children) MarkTree(t.gameObject);
        }

        static void Cleanup()
        {
            all.RemoveAll(c => c.m_Destroyed);
            coroutines.RemoveAll(c => c.done || !c.owner.Live);
        }

        static void Load(string name)
        {
            foreach (var r in roots) MarkTree(r);
            roots = new List<GameObject>();
            Cleanup();
            sceneName = name;
            building = true;
            try
            {
                if (SceneManager.builders.TryGetValue(name, out var build)) build();
            }
            catch (Exception e) { Report(e); }
            finally { building = false; }
            Refresh();
        }
    }
}
