// Stand-in for the engine's player loop, scene list and scene loading. The host calls
// Engine.Step() once a frame; each frame runs, in order: due Invoke calls, Start, FixedUpdate with
// the physics step every 0.02 s of game time, Update, coroutines, OnGUI, end-of-frame coroutines,
// pending Destroy calls and a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Real seconds one Step() covers.</summary>
        public static float frameTime = 1f / 60f;
        public static int frameCount;

        /// <summary>Exceptions the scripts threw; the engine logs them and goes on, as the player does.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> heldAwake = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
        static float realTime;
        internal static int holdAwake;
        static float fixedClock;
        internal static string sceneToLoad;

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => o.inScene).ToArray(); }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            go.inScene = inScene;
            for (int i = 0; i < go.transform.childCount; i++) SetInScene(go.transform.GetChild(i).gameObject, inScene);
        }

        /// <summary>Takes an object and its children out of the scene: a prefab, kept for Instantiate.</summary>
        public static GameObject KeepOutOfScene(GameObject go)
        {
            SetInScene(go, false);
            return go;
        }

        internal static void AddBehaviour(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy) Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || !mb.gameObject.inScene) return;
            if (holdAwake > 0) { if (!heldAwake.Contains(mb)) heldAwake.Add(mb); return; }
            mb.awoken = true;
            Messages.Send(mb, "Awake", null);
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Awake((MonoBehaviour)c);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (child.activeSelf) AwakeTree(child);
            }
        }

        static void ReleaseAwake()
        {
            MonoBehaviour[] held = heldAwake.ToArray();
            heldAwake.Clear();
            foreach (MonoBehaviour mb in held)
                if (mb.gameObject.activeInHierarchy) Awake(mb);
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isEnabled && Live(mb)) Messages.Send(mb, message, null);
        }

        /// <summary>Advances one frame.</summary>
        public static void Step()
        {
            frameCount++;
            realTime += frameTime;
            Time.Advance(frameTime);
            Input.BeginFrame();

            foreach (KeyValuePair<float, Action> call in later.ToArray())
                if (call.Key <= realTime + 1e-5f)
                {
                    later.Remove(call);
                    try { call.Value(); }
                    catch (Exception e) { Report(e, "a service's answer"); }
                }

            foreach (Invocation call in invocations.OrderBy(c => c.due).ToArray())
            {
                if (call.due > Time.time || !invocations.Contains(call)) continue;
                if (call.owner.destroyed) { invocations.Remove(call); continue; }
                if (call.rate >= 0) call.due += Math.Max(call.rate, frameTime); else invocations.Remove(call);
                Messages.Send(call.owner, call.method, null);
            }

            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && !mb.started && mb.isEnabled && Live(mb))
                {
                    mb.started = true;
                    Messages.Send(mb, "Start", null);
                }

            fixedClock += Time.deltaTime;
            while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }

            // No LateUpdate follows Update in this loop, unlike Unity, which calls it every frame
            // after Update.
            Broadcast("Update");
            RunCoroutines(false);
            GUI.BeginFrame();
            Broadcast("OnGUI");
            RunCoroutines(true);
            RunDestroyQueue();
            if (sceneToLoad != null) LoadPendingScene();
            Input.EndFrame();
        }

        /// <summary>Advances as many frames as the given real seconds hold.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>For outside services that answer later: runs after real seconds, paused or not.</summary>
        internal static void After(float seconds, Action action)
        {
            later.Add(new KeyValuePair<float, Action>(realTime + seconds, action));
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
                if (entry.Value <= Time.time + 1e-5f)
                {
                    destroyQueue.Remove(entry);
                    if (!entry.Key.destroyed) DestroyNow(entry.Key);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--) DestroyNow(go.transform.GetChild(i).gameObject);
                // Destroyed behaviours get neither OnDisable nor OnDestroy here, unlike Unity,
                // which sends both.
                foreach (Component c in go.components.ToArray()) Forget(c);
                go.components.Clear();
                go.transform.Detach();
                objects.Remove(go);
                go.destroyed = true;
                return;
            }
            Component component = (Component)obj;
            // A Transform is skipped silently here, while Unity refuses to destroy it and logs an
            // error.
            if (component is Transform) return;
            component.gameObject.components.Remove(component);
            Forget(component);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Remove(mb);
            invocations.RemoveAll(call => call.owner == mb);
            coroutines.RemoveAll(co => co.owner == mb);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(call => call.owner == owner && call.method == method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(co);
            Resume(co, false);
            return co;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co) || co.atEndOfFrame != endOfFrame || co.frame > frameCount) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                Resume(co, endOfFrame);
            }
        }

        static void Resume(Coroutine co, bool inEndOfFrame)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e, co.owner.GetType().Name + " coroutine"); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            co.atEndOfFrame = co.routine.Current is WaitForEndOfFrame;
            co.frame = co.atEndOfFrame && !inEndOfFrame ? frameCount : frameCount + 1;
        }

        internal static void Report(Exception e, string where)
        {
            errors.Add(e);
            Console.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
            Console.WriteLine(e.StackTrace);
        }

        static void LoadPendingScene()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
            SceneManager.SetActive(name);
            // Components added inside the sceneLoaded handlers wake only after the handlers
            // return, unlike Unity, where AddComponent on an active object runs Awake at once.
            holdAwake++;
            try { SceneManager.RaiseLoaded(); }
            finally { holdAwake--; }
            ReleaseAwake();
            RunDestroyQueue();
        }

        internal static void ReleaseHeldAwake()
        {
            if (holdAwake == 0) ReleaseAwake();
        }
    }

    /// <summary>Finds the engine's messages by name, whatever their access, and calls them.</summary>
    static class Messages
    {
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            cache[key] = found;
            return found;
        }

        public static bool Send(MonoBehaviour target, string name, object argument)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null) return false;
            object[] args = method.GetParameters().Length == 1 ? new[] { argument } : null;
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator) target.StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException, target.GetType().Name + "." + name); }
            return true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        /// <summary>
        /// Fixed at 0.02 with no setter, unlike Unity, where fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }

        internal static void Advance(float frame)
        {
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    using System.Linq;

    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>The root objects, in the order they were made, those kept across loads too.</summary>
        public GameObject[] GetRootGameObjects()
        {
            // Objects kept across loads are returned here too, and the scene's name is ignored,
            // unlike Unity, which moves kept objects into a scene of their own and leaves them out
            // of the loaded scene's roots.
            return Engine.SceneObjects().Where(go => go.transform.parent == null).ToArray();
        }
    }

    /// <summary>
    /// Only Single exists, so a load always replaces the scene, unlike Unity, which also offers
    /// Additive.
    /// </summary>
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>Raised after a load, so the host can fill the new scene.</summary>
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The scenes in the build's list, as the build settings hold them; the host gives them.</summary>
        public static List<string> scenesInBuild;

        /// <summary>
        /// Loads at the end of the frame: roots not kept are destroyed first. A scene not in the
        /// build's list is not loaded: an error names it.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (scenesInBuild.Contains(sceneName)) Engine.sceneToLoad = sceneName;
            else Debug.Log("Error: scene '" + sceneName + "' can't be loaded: it is not in the build's scene list.");
        }

        public static Scene GetActiveScene() { return active; }

        internal static void SetActive(string sceneName) { active = new Scene { name = sceneName }; }

        internal static void RaiseLoaded()
        {
            if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
        }
    }
}
