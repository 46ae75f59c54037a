// Stand-in for the Unity engine: the engine's frame loop, Time and SceneManagement.
// EngineHost is the host's part (not Unity API): a test or the example resets the engine and advances its frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool inEndOfFrame;
        static List<Object> destroyQueue = new List<Object>();
        static string sceneToLoad;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Exceptions thrown by scripts' messages and coroutines; as in Unity they are logged and the frame goes on.</summary>
        public static List<Exception> errors = new List<Exception>();

        /// <summary>Drops every object, coroutine and pending load, restarts the clock, and reads PlayerPrefs back from persistentDataPath.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            errors.Clear();
            sceneToLoad = null;
            SceneManager.active = new Scene("SampleScene");
            Time.reset();
            Input.clear();
            PlayerPrefs.reload();
        }

        /// <summary>One frame: Start, Update, coroutines, deferred destroys and scene load, end of frame.</summary>
        public static void Step(float deltaTime = 0.02f)
        {
            Time.advance(deltaTime);
            foreach (MonoBehaviour mb in liveBehaviours())
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    send(mb, "Start", null);
                }
            // Only Start and Update are sent: unlike Unity, which also calls FixedUpdate and
            // LateUpdate, this loop never sends either message.
            foreach (MonoBehaviour mb in liveBehaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) send(mb, "Update", null);
            runCoroutines(false);
            processDestroys();
            if (sceneToLoad != null)
            {
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null && !go.dontDestroy) destroyNow(go);
                // This creates an empty scene for any name. Unity instead loads the named scene's
                // saved objects, and logs an error for a scene that is not in the build.
                SceneManager.active = new Scene(sceneToLoad);
                sceneToLoad = null;
            }
            inEndOfFrame = true;
            runCoroutines(true);
            inEndOfFrame = false;
            processDestroys();
            coroutines.RemoveAll(c => c.done);
            Input.clear();
        }

        /// <summary>Advances by the given seconds in frames of deltaTime.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - deltaTime / 2; t += deltaTime) Step(deltaTime);
        }

        /// <summary>A press at a screen position, seen by Input during the next frame.</summary>
        public static void MouseDown(Vector3 position)
        {
            Input.mousePosition = position;
            Input.mouseDown = true;
        }

        /// <summary>A release at a screen position, seen by Input during the next frame.</summary>
        public static void MouseUp(Vector3 position)
        {
            Input.mousePosition = position;
            Input.mouseUp = true;
        }

        static List<MonoBehaviour> liveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void runCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.ready(endOfFrame)) c.advance();
        }

        internal static void register(GameObject go)
        {
            if (Resources.buildingAsset) go.isAsset = true;
            else objects.Add(go);
        }

        internal static void loadScene(string sceneName) { sceneToLoad = sceneName; }

        internal static void destroyLater(Object obj)
        {
            if ((object)obj != null) destroyQueue.Add(obj);
        }

        static void processDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch)
                {
                    if (obj.destroyed) continue;
                    // A Transform passed to Destroy is silently dropped here, while Unity refuses
                    // it with an error message.
                    if (obj is GameObject go) destroyNow(go);
                    else if (obj is MonoBehaviour mb) destroyBehaviour(mb);
                    else if (obj is Component c && !(c is Transform)) detach(c);
                    else if (!(obj is Component)) obj.destroyed = true;
                }
            }
        }

        static void destroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy && go.inScene) deactivate(go);
            destroyTree(go);
            if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
        }

        static void destroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken) send(mb, "OnDestroy", null);
                }
            foreach (Transform child in go.transform.children.ToArray()) destroyTree(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void destroyBehaviour(MonoBehaviour mb)
        {
            disable(mb);
            mb.StopAllCoroutines();
            if (mb.awoken) send(mb, "OnDestroy", null);
            detach(mb);
        }

        static void detach(Component c)
        {
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        /// <summary>Awake and OnEnable for every behaviour of an object that has become active, then for its active children.</summary>
        internal static void activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    awake(mb);
                    if (!go.activeInHierarchy) return;
                    enable(mb);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) activate(child.gameObject);
        }

        /// <summary>OnDisable for an object that has stopped being active and its children; their coroutines stop.</summary>
        internal static void deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    disable(mb);
                    mb.StopAllCoroutines();
                }
            foreach (Transform child in go.transform.children.ToArray()) deactivate(child.gameObject);
        }

        internal static void awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            send(mb, "Awake", null);
        }

        internal static void enable(MonoBehaviour mb)
        {
            if (mb.enabledState || !mb.enabled) return;
            mb.enabledState = true;
            send(mb, "OnEnable", null);
        }

        internal static void disable(MonoBehaviour mb)
        {
            if (!mb.enabledState) return;
            mb.enabledState = false;
            send(mb, "OnDisable", null);
        }

        /// <summary>Calls a script's message by name, whatever its access, as Unity does.</summary>
        internal static void send(MonoBehaviour mb, string message, object argument)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message && m.GetParameters().Length <= 1) method = m;
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                // The return value is dropped, so a message declared as returning IEnumerator,
                // such as Start, never runs its body here, whereas Unity starts such a message as
                // a coroutine.
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                report(e.InnerException);
            }
        }

        internal static void report(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }

        public Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Starts at a fixed scene named SampleScene, not at a scene from the build as in Unity.
        /// </summary>
        internal static Scene active = new Scene("SampleScene");

        /// <summary>At the end of the frame every root object not kept by DontDestroyOnLoad goes, and an empty scene of that name is current.</summary>
        public static void LoadScene(string sceneName) { EngineHost.loadScene(sceneName); }

        public static Scene GetActiveScene() { return active; }
    }
}
