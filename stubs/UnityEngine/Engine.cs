// Stand-in for the Unity engine's player loop: the scene's objects, the life cycle messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable), coroutines, Invoke, SendMessage,
// destruction at the end of the frame, trigger contacts, mouse events and scene loading.
// The host drives it: it registers the scenes, feeds input and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int pendingScene = -1;
        static bool building;

        /// <summary>Where Debug lines go; errors are also kept in <see cref="Errors"/>.</summary>
        public static TextWriter Output = Console.Out;
        public static readonly List<string> Errors = new List<string>();
        public static int ActiveSceneIndex { get; private set; } = -1;
        public static string ActiveSceneName => ActiveSceneIndex < 0 ? string.Empty : scenes[ActiveSceneIndex].name;
        internal static int FrameCount { get; private set; }

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Forgets every object, scene and saved state, as a fresh start of the player.</summary>
        public static void Reset()
        {
            roots.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); scenes.Clear(); contacts.Clear();
            Errors.Clear();
            pendingScene = -1; ActiveSceneIndex = -1; FrameCount = 0;
            Time.Reset(); Input.Reset(); Application.quitRequested = false;
        }

        /// <summary>Keeps an object out of the scene, as a prefab asset: no life cycle runs on it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            roots.Remove(go);
            return go;
        }

        public static IEnumerable<GameObject> SceneObjects() => roots.ToList().SelectMany(Tree);
        internal static IEnumerable<T> LiveComponents<T>() => SceneObjects().Where(g => g.liveActive).SelectMany(g => g.components).OfType<T>();
        public static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        public static int Depth(GameObject g) => g.transform.parent == null ? 0 : 1 + Depth(g.transform.parent.gameObject);

        internal static void LogError(string message)
        {
            Errors.Add(message);
            Output.WriteLine("ERROR: " + message);
        }

        /// <summary>Logs an exception that a script threw, as Unity does, and goes on.</summary>
        public static void Report(Exception e, string where)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? string.Empty;
            LogError(e.GetType().Name + ": " + e.Message + " (" + where + ") " + at);
        }

        // ---- reflection ----

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var found)) return found;
            for (Type s = t; s != null && found == null; s = s.BaseType)
                found = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(t, name)] = found;
        }

        internal static object[] Args(MethodInfo m, bool hasValue, object value)
        {
            var ps = m.GetParameters();
            if (ps.Length == 0) return null;
            Type pt = ps[0].ParameterType;
            if (!hasValue || value == null) return new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
            if (pt.IsInstanceOfType(value)) return new[] { value };
            return new[] { Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture) };
        }

        /// <summary>Calls a life cycle or event method by name, if the component has it.</summary>
        internal static bool Call(Component c, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(c, Args(m, hasArg, arg));
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
            }
            catch (Exception e) { Report(e, c.GetType().Name + "." + name); }
            return true;
        }

        /// <summary>Calls the method on every script of the object that has it; tells whether one had it.</summary>
        static bool Broadcast(GameObject g, string name, object arg = null, bool hasArg = false)
        {
            bool any = false;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) any |= Call(mb, name, arg, hasArg);
            return any;
        }

        internal static void Send(GameObject g, string name, bool hasArg, object arg)
        {
            if (g.activeInHierarchy && !Broadcast(g, name, arg, hasArg)) LogError("SendMessage " + name + " has no receiver! (" + g.name + ")");
        }

        /// <summary>Sends a mouse event (OnMouseDown, OnMouseUp, OnMouseDrag) to the object's scripts.</summary>
        public static void Mouse(GameObject g, string name)
        {
            if (g && g.activeInHierarchy) Broadcast(g, name);
        }

        // ---- life cycle ----

        internal static void Woken(GameObject g, Component c)
        {
            if (building || !g.liveActive) return;
            Awaken(c);
        }

        static void Awaken(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.liveActive) Call(c, "OnEnable");
        }

        /// <summary>Brings the objects under g up to date with their active state.</summary>
        internal static void Sync(GameObject g)
        {
            if (building) return;
            bool now = g.activeInHierarchy;
            if (now != g.liveActive)
            {
                g.liveActive = now;
                foreach (Component c in g.components.ToList())
                {
                    if (c.destroyed) continue;
                    if (now) Awaken(c);
                    else if (c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
                }
                if (!now) foreach (Coroutine co in coroutines.Where(co => co.owner.gameObject == g)) co.done = true;
            }
            foreach (Transform t in g.transform.children.ToList()) Sync(t.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                LogError("Coroutine " + (name == null ? string.Empty : "'" + name + "' ") + "couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine, methodName = name, owner = owner };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; Report(e, co.owner.GetType().Name + " coroutine"); return; }
            // A yielded Coroutine counts like null here and resumes on the next frame, unlike
            // Unity, where yielding a Coroutine waits until that coroutine has finished.
            object y = co.routine.Current;
            co.resumeFrame = FrameCount + 1;
            co.resumeTime = co.resumeRealtime = 0;
            if (y is WaitForSeconds w) co.resumeTime = Time.timeAsDouble + w.seconds;
            else if (y is WaitForSecondsRealtime r) co.resumeRealtime = Time.realtimeAsDouble + r.seconds;
        }

        // ---- objects ----

        static GameObject RootOf(Object o)
        {
            GameObject g = o is Component c ? c.gameObject : o as GameObject;
            while (g && g.transform.parent != null) g = g.transform.parent.gameObject;
            return g;
        }

        internal static void Destroy(Object o)
        {
            GameObject g = RootOf(o);
            if (g && g.isPrefab) { LogError("Destroying assets is not permitted to avoid data loss. (" + o.name + ")"); return; }
            if (o && !doomed.Contains(o)) doomed.Add(o);
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                bool wasLive = g.liveActive;
                foreach (GameObject d in Tree(g).Reverse())
                {
                    foreach (Component c in d.components)
                    {
                        if (wasLive && d.liveActive && c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
                        c.destroyed = true;
                    }
                    d.destroyed = true;
                    d.liveActive = false;
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c.gameObject.liveActive && c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Removes a component at once (a finished tween), rather than at the end of the frame.</summary>
        internal static void RemoveNow(Component c) => Kill(c);

        internal static void KeepOnLoad(Object o) => RootOf(o).kept = true;

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<object, object>();
            bool wasBuilding = building;
            building = true;
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) Serialization.Copy(from, (Component)pair.Value, map);
            if (parent != null) clone.transform.SetParent(parent, position.HasValue);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            building = wasBuilding;
            Sync(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            { tag = source.tag, selfActive = source.selfActive };
            map[source] = g;
            map[source.transform] = g.transform;
            // iTween components are left out of the clone here, unlike Unity's Instantiate, which
            // copies every component of the source.
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed && !(c is iTween)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.Attach(g);
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        // ---- scenes ----

        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) { LogError("Scene with build index " + index + " couldn't be loaded"); return; }
            pendingScene = index;
        }

        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) { LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            pendingScene = index;
        }

        /// <summary>Unloads the scene's objects (but those kept) and builds scene index at once.</summary>
        public static void LoadSceneNow(int index)
        {
            pendingScene = -1;
            foreach (GameObject g in roots.Where(r => !r.kept).ToList()) Kill(g);
            invokes.RemoveAll(i => i.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            contacts.Clear();
            ActiveSceneIndex = index;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (GameObject g in roots.ToList()) Sync(g);
        }

        // ---- the frame ----

        public static void Frame()
        {
            FrameCount++;
            Time.Advance();
            var all = LiveComponents<MonoBehaviour>().ToList();
            foreach (MonoBehaviour mb in all)
                if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
            // No FixedUpdate is called in this frame loop, unlike Unity, which calls it on fixed
            // time steps.
            Physics();
            foreach (MonoBehaviour mb in all) if (mb.started && Live(mb)) Call(mb, "Update");
            foreach (Invocation i in invokes.ToList())
            {
                if (Time.timeAsDouble + 1e-6 < i.due || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i); else i.due += i.rate;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (!Call(i.owner, i.method)) LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || FrameCount < co.resumeFrame) continue;
                if (Time.timeAsDouble + 1e-6 < co.resumeTime || Time.realtimeAsDouble + 1e-6 < co.resumeRealtime) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            foreach (MonoBehaviour mb in all) if (mb.started && Live(mb)) Call(mb, "LateUpdate");
            Input.EndFrame();
            foreach (Object o in doomed.ToList()) Kill(o);
            doomed.Clear();
            if (pendingScene >= 0) LoadSceneNow(pendingScene);
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.liveActive;

        static void Physics()
        {
            var colliders = LiveComponents<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // A pair only needs to overlap with one trigger between them. No Rigidbody2D
                    // is required, and only OnTriggerEnter2D is sent, never OnTriggerStay2D or
                    // OnTriggerExit2D, unlike Unity.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    Broadcast(a.gameObject, "OnTriggerEnter2D", b, true);
                    Broadcast(b.gameObject, "OnTriggerEnter2D", a, true);
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }
    }
}
