// Stand-in for the game engine (not the engine itself): the host's side of it. The host registers
// a builder per scene, loads scenes and runs frames; messages are sent by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public float due; public AsyncOperation op; }

        const float FixedStep = 0.02f;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool loading;
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;
        static float fixedTime;
        static int frameCount;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool HasQuit;
        public static string SceneName { get; private set; }
        public static float GameTime { get; private set; }
        public static float FrameStep => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60;

        /// <summary>The active objects of the loaded scene, in the order made.</summary>
        public static IEnumerable<GameObject> Live => scene.Where(g => !g.destroyed).ToArray();

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Replaces the loaded scene: its objects are all made, then each gets Awake.</summary>
        public static void Load(string sceneName)
        {
            foreach (var g in scene.ToArray()) Remove(g);
            routines.Clear();
            destroyQueue.Clear();
            SceneName = sceneName;
            loading = true;
            try { builders[sceneName](); }
            finally { loading = false; }
            Awake(scene.ToList());
        }

        /// <summary>
        /// Runs one frame of FrameStep: 1/Application.targetFrameRate, 1/60 when unset. The host's
        /// input (clicks, contacts) is delivered after Start, before FixedUpdate.
        /// </summary>
        public static void Frame(Action input = null)
        {
            frameCount++;
            var step = FrameStep;
            Time.deltaTime = step * Time.timeScale;
            GameTime += Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started && b.enabled).ToList()).Count > 0)
                foreach (var b in fresh) { b.started = true; Send(b, "Start", null); }
            input?.Invoke();
            fixedTime += Time.deltaTime;
            for (; fixedTime >= FixedStep - 1e-5f; fixedTime -= FixedStep)
            {
                foreach (var b in Behaviours().Where(b => b.enabled)) Send(b, "FixedUpdate", null);
                // Unity's 2D physics step also applies gravity and resolves collisions; this loop
                // only moves each non-kinematic body by its velocity times 0.02.
                foreach (var body in Object.FindObjectsOfType<Rigidbody2D>().Where(r => !r.isKinematic))
                    body.transform.position += (Vector3)(body.velocity * FixedStep);
            }
            foreach (var b in Behaviours().Where(b => b.enabled)) Send(b, "Update", null);
            foreach (var a in Object.FindObjectsOfType<Animator>()) a.Advance(Time.deltaTime);
            foreach (var s in Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying)) s.time += step;
            foreach (var r in routines.ToArray())
                if (r.frame < frameCount && routines.Contains(r) && (r.op != null ? r.op.isDone : GameTime >= r.due - 1e-5f)) Step(r);
            foreach (var o in destroyQueue.ToArray()) Remove(o);
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                Load(name);
                if (pendingOperation != null) pendingOperation.isDone = true;
                pendingOperation = null;
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        internal static void Awake(List<GameObject> made)
        {
            foreach (var c in made.SelectMany(g => g.components).ToArray()) Send(c, "Awake", null);
        }

        /// <summary>
        /// Removal here sends no OnDisable or OnDestroy, unlike Unity, which calls OnDestroy when
        /// an object is destroyed or its scene unloads.
        /// </summary>
        internal static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c) { c.go.components.Remove(c); c.destroyed = true; }
            else if (o is GameObject g)
            {
                g.transform.parent = null;
                foreach (var t in g.transform.Tree().ToArray())
                {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(x => x.destroyed = true);
                    scene.Remove(t.gameObject);
                }
            }
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the method of that name, of any access, with no argument or the one given.</summary>
        internal static void Send(Component c, string name, object value)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null || c.destroyed) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frameCount;
            r.op = r.it.Current as AsyncOperation;
            r.due = r.it.Current is WaitForSeconds w ? GameTime + w.seconds : 0;
        }
    }
}
