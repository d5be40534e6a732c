// The engine's player loop (not Unity's API): the host and tests call Step to run a frame. It sends
// Unity's messages by name, runs Invokes, coroutines and async operations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine's frame loop and owns all of its shared static state: the live objects, the
    /// clock and frame counter, the queued Invokes, the coroutines and the pending operations. Step
    /// drives each phase in a fixed order. Each broadcast walks every component on the live
    /// objects. Messages are looked up by reflection and cached per type and name, including
    /// misses. Reset empties this state between boots.
    /// </summary>
    public static class EngineLoop
    {
        // Scene key -> code that creates the scene's objects (used by Addressables.LoadSceneAsync).
        public static Dictionary<string, Action> SceneBuilders { get; } = new Dictionary<string, Action>();

        // Folder of the view files (<key>.txt) that Addressables and LoopListView2 build.
        public static string ViewsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Prefabs");

        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static int frame;
        static double now;
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingOp> pending = new List<PendingOp>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        sealed record InvokeCall(MonoBehaviour target, MethodInfo method, double due);

        sealed record PendingOp(int frame, Func<bool> ready, Action complete);

        // One frame: Starts, time and input, FixedUpdate and bodies, Update, Invokes, coroutines,
        // LateUpdate, then the async operations that are due.
        public static void Step(float dt = 0.05f)
        {
            if (dt <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(dt));
            }
            frame++;
            RunStarts(null);
            now += dt;
            Time.time = (float)now;
            Time.deltaTime = dt;
            Time.fixedDeltaTime = dt;
            Input.BeginFrame();
            // Unity runs FixedUpdate zero or more times a frame on its own fixed timestep; here it
            // runs exactly once per Step, and fixedDeltaTime simply follows dt.
            Broadcast("FixedUpdate", true, false, null);
            MoveBodies(dt);
            Broadcast("Update", true, false, null);
            RunInvokes();
            StepCoroutines();
            Broadcast("LateUpdate", true, false, null);
            CompleteOps();
            Input.EndFrame();
        }

        // Steps until that much game time has passed.
        public static void Run(float seconds, float dt = 0.05f)
        {
            double end = now + seconds - 1e-6;
            while (now < end)
            {
                Step(dt);
            }
        }

        public static void Focus(bool on)
        {
            Broadcast("OnApplicationFocus", false, true, on);
        }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit", false, false, null);
            PlayerPrefs.Save();
        }

        // Back to a blank engine between boots: every object destroyed (kept ones too), no pending
        // work, time 0, no input, default screen. PlayerPrefs are left alone.
        public static void Reset()
        {
            foreach (GameObject go in live.ToArray())
            {
                if (!go.destroyed)
                {
                    go.DestroyTree();
                }
            }
            live.Clear();
            invokes.Clear();
            coroutines.Clear();
            pending.Clear();
            frame = 0;
            now = 0;
            Time.time = 0;
            Time.deltaTime = 0.02f;
            Time.fixedDeltaTime = 0.02f;
            Input.Reset();
            Screen.width = 750;
            Screen.height = 1334;
        }

        // Messages: found by name with any access, most derived type first; at most one parameter.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; found == null && t != null && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
            }
            methods[(type, name)] = found;
            return found;
        }

        // Calls a message; an exception is logged (LogType.Exception) and the frame goes on, as in Unity.
        internal static void Call(object target, MethodInfo m, bool hasArg, object arg)
        {
            object[] args = m.GetParameters().Length == 0 ? null : new[] { hasArg ? arg : null };
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException)
            {
                Debug.LogError(m.DeclaringType.Name + "." + m.Name + " cannot take " + (arg == null ? "null" : "a " + arg.GetType().Name));
            }
        }

        internal static void Message(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m != null)
            {
                Call(c, m, false, null);
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Awaken(Component c)
        {
            c.awoken = true;
            Message(c, "Awake");
        }

        // Runs the pending Awakes of a live object that is active in hierarchy, and of its children.
        internal static void AwakeTree(GameObject go)
        {
            if (!go.isLive || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (!c.awoken && !c.destroyed)
                {
                    Awaken(c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        static bool CanReceive(Component c)
        {
            return !c.destroyed && c.awoken && c.gameObject.activeInHierarchy;
        }

        static List<Component> AllComponents()
        {
            List<Component> all = new List<Component>();
            foreach (GameObject go in live)
            {
                all.AddRange(go.components);
            }
            return all;
        }

        static void Broadcast(string name, bool needStarted, bool hasArg, object arg)
        {
            foreach (Component c in AllComponents())
            {
                if (!CanReceive(c) || (needStarted && !c.started))
                {
                    continue;
                }
                MethodInfo m = FindMethod(c.GetType(), name);
                if (m != null)
                {
                    Call(c, m, hasArg, arg);
                }
            }
        }

        // Start, once, for every active component not started yet (or only those on the given objects).
        internal static void RunStarts(HashSet<GameObject> only)
        {
            foreach (Component c in AllComponents())
            {
                if (c.started || !CanReceive(c) || (only != null && !only.Contains(c.gameObject)))
                {
                    continue;
                }
                c.started = true;
                Message(c, "Start");
            }
        }

        static void MoveBodies(float dt)
        {
            foreach (Component c in AllComponents())
            {
                if (c is Rigidbody rb && !rb.destroyed && !rb.isKinematic && rb.gameObject.activeInHierarchy)
                {
                    // Unlike Unity's physics, there is no gravity, drag or collision: a body only
                    // drifts by velocity times dt, so velocity (0, 2, 0) with dt 0.05 moves it 0.1
                    // up each frame.
                    rb.transform.position += rb.velocity * dt;
                    rb.transform.eulerAngles += rb.angularVelocity * (Mathf.Rad2Deg * dt);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float delay)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeCall(target, m, now + delay));
        }

        internal static void CancelInvoke(MonoBehaviour target, string methodName)
        {
            invokes.RemoveAll(i => i.target == target && i.method.Name == methodName);
        }

        static void RunInvokes()
        {
            List<InvokeCall> due = invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (InvokeCall call in due)
            {
                if (!call.target.destroyed)
                {
                    Call(call.target, call.method, false, null);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { routine = routine, owner = owner };
            Advance(co);
            if (!co.finished)
            {
                coroutines.Add(co);
            }
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.frame = frame;
            try
            {
                if (co.routine.MoveNext())
                {
                    co.waitFor = co.routine.Current;
                }
                else
                {
                    co.finished = true;
                }
            }
            catch (Exception e)
            {
                co.finished = true;
                Debug.LogException(e);
            }
        }

        static bool Waiting(object waitFor)
        {
            return waitFor is AsyncOperation op && !op.isDone;
        }

        // A coroutine resumes at most once a frame, never in the frame it last yielded; it stops
        // when its owner is destroyed or inactive.
        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.finished = true;
                }
                // Only an unfinished AsyncOperation holds a coroutine back; any other yielded
                // value resumes it on the next frame, even one that Unity would wait on for
                // seconds or for another coroutine.
                if (!co.finished && co.frame < frame && !Waiting(co.waitFor))
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(c => c.finished);
        }

        // An operation completes after LateUpdate in a later frame than the one it was made in, once ready.
        internal static void AddPending(Func<bool> ready, Action complete)
        {
            pending.Add(new PendingOp(frame, ready, complete));
        }

        static void CompleteOps()
        {
            foreach (PendingOp op in pending.ToArray())
            {
                if (op.frame >= frame || (op.ready != null && !op.ready()))
                {
                    continue;
                }
                pending.Remove(op);
                Guard(op.complete);
            }
        }

        // Single mode: what is not kept goes, the builder makes the new objects, their Starts run.
        internal static void LoadScene(string key)
        {
            foreach (GameObject go in live.ToArray())
            {
                if (!go.destroyed && go.transform.parent is null && !go.kept)
                {
                    go.DestroyTree();
                }
            }
            HashSet<GameObject> before = new HashSet<GameObject>(live, ReferenceEqualityComparer.Instance);
            if (SceneBuilders.TryGetValue(key, out Action build))
            {
                Guard(build);
            }
            else
            {
                Debug.LogError("No scene builder registered for scene '" + key + "'");
            }
            // The builder's new objects get Start inside this call, not at the start of the next
            // frame as in Unity.
            RunStarts(new HashSet<GameObject>(live.Where(go => !before.Contains(go)), ReferenceEqualityComparer.Instance));
        }
    }
}
