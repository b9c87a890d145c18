// Stand-in for the Unity engine's player loop: the live objects, the script messages in Unity's
// order (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy),
// coroutines, Invoke, Destroy at the end of the frame and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        static int serialCounter;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<ParticleSystem> particles = new List<ParticleSystem>();
        static readonly Stack<List<MonoBehaviour>> deferred = new Stack<List<MonoBehaviour>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        internal static int frame;
        internal static bool inFixedStep;
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;
        internal static event Action onUpdate;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        internal static int NextSerial() { return ++serialCounter; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(o => !o.destroyed && !o.isAsset).ToList();
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (MonoBehaviour mb in behaviours) mb.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            particles.Clear();
            deferred.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            onUpdate = null;
            pendingScene = null;
            pendingOperation = null;
            frame = 0;
        }

        // ---- lifecycle ----

        internal static void ComponentAdded(Component c)
        {
            if (c is Collider col) Physics.Register(col);
            if (c is ParticleSystem ps) particles.Add(ps);
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (deferred.Count > 0) deferred.Peek().Add(mb);
            else Awaken(mb);
        }

        /// <summary>Holds Awake and OnEnable of the objects made inside, until all of them exist.</summary>
        internal static void Deferred(Action build)
        {
            var list = new List<MonoBehaviour>();
            deferred.Push(list);
            try { build(); }
            finally { deferred.Pop(); }
            foreach (MonoBehaviour mb in list) Cloner.Normalize(mb);
            foreach (MonoBehaviour mb in list) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.awoken || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (!mb.destroyed && mb.enabledFlag && !mb.onEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || go.destroyed) return;
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                if (now && !t.gameObject.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now)
                    {
                        if (!mb.awoken)
                        {
                            if (deferred.Count > 0) deferred.Peek().Add(mb);
                            else Awaken(mb);
                        }
                        else if (mb.enabledFlag && !mb.onEnableCalled)
                        {
                            mb.onEnableCalled = true;
                            Call(mb, "OnEnable");
                        }
                    }
                    else
                    {
                        coroutines.RemoveAll(co => co.owner == mb);
                        if (mb.onEnableCalled)
                        {
                            mb.onEnableCalled = false;
                            Call(mb, "OnDisable");
                        }
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledFlag && !mb.onEnableCalled)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!mb.enabledFlag && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabledFlag && mb.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !Runs(mb)) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Runs(mb)) Call(mb, message);
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
            methodCache[(type, name)] = found;
            return found;
        }

        internal static bool Has(MonoBehaviour mb, string name) { return Find(mb.GetType(), name) != null; }

        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            return Call(mb, name, arg, out _);
        }

        internal static object Call(MonoBehaviour mb, string name, object arg, out bool found)
        {
            MethodInfo m = Find(mb.GetType(), name);
            found = m != null;
            if (m == null) return null;
            object result = null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
                }
                result = m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            if (result is IEnumerator routine)
            {
                Coroutine co = StartCoroutine(mb, routine);
                co.MethodName = name;
                return co;
            }
            return result;
        }

        internal static bool Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool any = false;
            if (go.activeInHierarchy)
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed || !Has(mb, name)) continue;
                    any = true;
                    Call(mb, name, value);
                }
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
            return any;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, Root = routine };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = frame;
            co.wait = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    co.stack.Clear();
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = current;
                if (current is WaitForSeconds ws) co.until = Time.time + ws.seconds;
                if (current is WaitForSecondsRealtime wr) co.until = Time.realtimeSinceStartup + wr.seconds;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static void StepCoroutines(Func<object, bool> ready)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed)
                {
                    coroutines.Remove(co);
                    continue;
                }
                if (co.lastFrame == frame && !(co.wait is WaitForFixedUpdate) && !(co.wait is WaitForEndOfFrame)) continue;
                if (ready(co.wait)) Step(co);
            }
        }

        static bool ReadyInUpdate(Coroutine co, object w)
        {
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= co.until;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.until;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) return false;
            return true;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && which(c)).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry)) continue;
                if (entry.owner.destroyed)
                {
                    invokes.Remove(entry);
                    continue;
                }
                if (Time.time < entry.due) continue;
                if (entry.rate > 0f) entry.due += entry.rate;
                else invokes.Remove(entry);
                Call(entry.owner, entry.method);
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is GameObject g && g.isAsset || obj is Component c && c.gameObject.isAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = go.transform.SelfAndDescendants().ToList();
                foreach (Transform t in all)
                    foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (mb.onEnableCalled)
                        {
                            mb.onEnableCalled = false;
                            Call(mb, "OnDisable");
                        }
                foreach (Transform t in all)
                    foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (mb.awoken) Call(mb, "OnDestroy");
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                foreach (Transform t in all)
                {
                    foreach (Component c in t.gameObject.components) Forget(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
            }
            else if (obj is Component comp && !(obj is Transform))
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.onEnableCalled)
                    {
                        mb.onEnableCalled = false;
                        Call(mb, "OnDisable");
                    }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                comp.gameObject.components.Remove(comp);
                Forget(comp);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                coroutines.RemoveAll(co => co.owner == mb);
                invokes.RemoveAll(i => i.owner == mb);
            }
            if (c is Collider col) Physics.Forget(col);
        }

        static void RunDestroys()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Value > Time.time) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        // ---- scenes ----

        internal static void LoadScene(string name)
        {
            Action build = Host.SceneBuilder(name);
            if (build == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Scene old = SceneManager.active;
            foreach (GameObject go in objects.Where(o => !o.destroyed && !o.asset && o.transform.parentTransform == null && !o.keptOnLoad).ToList())
                DestroyNow(go);
            destroyQueue.RemoveAll(e => e.Key.destroyed);
            SceneManager.active = new Scene(name, Host.SceneIndex(name));
            Time.levelStart = Time.time;
            Deferred(build);
            SceneManager.RaiseLoaded(old);
        }

        /// <summary>OnBecameVisible and OnBecameInvisible, to the scripts beside a renderer that an
        /// enabled camera starts or stops seeing.</summary>
        static void Visibility()
        {
            Camera[] cameras = Object.FindObjectsOfType<Camera>();
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            {
                // Seen depends on the renderer's transform position alone, unlike Unity, which
                // culls by the renderer's bounds. An object whose centre is off screen but whose
                // bounds reach into view counts as unseen here.
                bool seen = r.enabled && cameras.Any(c => c.Sees(r.transform.position));
                if (seen == r.seen) continue;
                r.seen = seen;
                foreach (MonoBehaviour mb in r.GetComponents<MonoBehaviour>())
                    if (!mb.destroyed && Has(mb, seen ? "OnBecameVisible" : "OnBecameInvisible")) Call(mb, seen ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }

        // ---- the frame ----

        // A particle system plays from when its object turns active; a non-looping one whose stop
        // action is Disable turns its object off when its duration has run (a pooled effect is free).
        static void Particles()
        {
            particles.RemoveAll(p => p == null);
            foreach (ParticleSystem p in particles.ToArray())
            {
                bool active = p.gameObject.activeInHierarchy;
                if (active && !p.wasActive) p.startTime = Time.time;
                p.wasActive = active;
                // The object turns off once the duration has run since activation. Unity fires the
                // Disable stop action only after the system has stopped and its last particles
                // have died, so particle lifetime adds to the wait there.
                if (active && !p.loop && p.stopAction == ParticleSystemStopAction.Disable && Time.time - p.startTime >= p.duration)
                    p.gameObject.SetActive(false);
            }
        }

        internal static void Frame(float step)
        {
            frame++;
            Time.BeginFrame(step);
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                StepCoroutines(w => w is WaitForFixedUpdate);
                inFixedStep = false;
                RunStarts();
            }
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && coroutines.Contains(co) && !co.owner.destroyed && co.lastFrame != frame && ReadyInUpdate(co, co.wait)) Step(co);
            RunInvokes();
            onUpdate?.Invoke();
            Broadcast("LateUpdate");
            Particles();
            Visibility();
            Broadcast("OnGUI");
            StepCoroutines(w => w is WaitForEndOfFrame);
            // Due destroys run here after LateUpdate, OnGUI and end-of-frame coroutines. Unity
            // destroys objects after the update loop but before rendering, so in Unity
            // OnBecameVisible, OnGUI and WaitForEndOfFrame no longer see them.
            RunDestroys();
            if (pendingOperation != null && pendingOperation.allowSceneActivation)
            {
                AsyncOperation op = pendingOperation;
                pendingOperation = null;
                pendingScene = op.sceneName;
                op.Finish();
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            Input.EndFrame();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator Root;
        internal string MethodName;
        internal object wait;
        internal float until;
        internal int lastFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
