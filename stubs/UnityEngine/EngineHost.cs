// Stand-in for the Unity player (the engine is not on this machine): EngineHost is the stand-in-only
// API through which the host and the tests play the player's part (project layers, Resources assets,
// scenes, prefabs, input and the frame loop); Engine holds the object registry and runs the message
// lifecycle: Awake and OnEnable when a component becomes active, OnDisable when it is deactivated or
// destroyed, OnDestroy, Start once before its first Update. Messages are found by reflection, public
// or private; an exception in one is logged and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Stand-in only (Unity has no such class): what the host and the tests call to play the
    /// player's part.</summary>
    public static class EngineHost
    {
        /// <summary>Project settings: the layer table read by LayerMask.</summary>
        public static void SetLayer(int index, string name) => LayerMask.SetLayer(index, name);

        /// <summary>Resources.Load(name) returns this asset.</summary>
        public static void RegisterResource(string name, Object asset) => Resources.assets[name] = asset;

        /// <summary>Loading the scene calls build(); everything made while it runs belongs to the scene
        /// and wakes, in creation order, only when build() returns.</summary>
        public static void RegisterScene(string name, Action build) => SceneManager.scenes[name] = build;

        /// <summary>Objects made inside build() are assets (prefabs): none of their messages ever run,
        /// FindObjectOfType(s) never returns them, scene loads never destroy them.</summary>
        public static T BuildAsset<T>(Func<T> build) where T : Object
        {
            ObjectState saved = Engine.creationState;
            Engine.creationState = ObjectState.Asset;
            try
            {
                return build();
            }
            finally
            {
                Engine.creationState = saved;
            }
        }

        /// <summary>Loads a scene at once (used for the first scene).</summary>
        public static void LoadScene(string name) => Engine.LoadScene(name);

        /// <summary>One frame: destroys asked for between frames (a click's, which Unity handles in a
        /// frame's Update and carries out at that frame's end), pending scene load, input edges, time,
        /// fixed steps (FixedUpdate, then WaitForFixedUpdate), Start, Update, coroutines, LateUpdate,
        /// end-of-frame destroys.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Engine.ProcessDestroys();
            if (SceneManager.pendingScene != null)
            {
                string scene = SceneManager.pendingScene;
                SceneManager.pendingScene = null;
                Engine.LoadScene(scene);
            }
            Input.NextFrame();
            Time.Advance(deltaTime);
            Engine.RunStarts();
            while (Time.BeginFixedStep())
            {
                Engine.CallAll("FixedUpdate");
                Coroutine.Resume(true);
                Time.inFixedStep = false;
                Engine.RunStarts();
            }
            Engine.CallAll("Update");
            Coroutine.Resume(false);
            Engine.CallAll("LateUpdate");
            Engine.ProcessDestroys();
        }

        /// <summary>Mouse position in screen pixels.</summary>
        public static Vector3 MousePosition { set => Input.mouse = value; }

        /// <summary>Left button held or not; GetMouseButtonDown/Up are true during the next frame.</summary>
        public static void SetMouseButton(bool down) => Input.SetMouseButton(down);

        /// <summary>GetKeyDown(key) is true during the next frame only.</summary>
        public static void PressKey(KeyCode key) => Input.PressKey(key);

        public static bool QuitRequested => Application.quitRequested;

        /// <summary>Destroys every object (DontDestroyOnLoad ones too; assets without messages) and
        /// clears scenes, resources, layers, time, input, the quit flag and the pending scene load.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.state != ObjectState.Asset && go.transform.parent is null)
                    Engine.DestroyNow(go);
            foreach (GameObject go in Engine.objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            Engine.Clear();
            SceneManager.scenes.Clear();
            SceneManager.activeScene = "";
            SceneManager.pendingScene = null;
            Resources.assets.Clear();
            LayerMask.ResetLayers();
            Time.Reset();
            Input.Reset();
            Application.quitRequested = false;
            EventSystem.current = null;
        }
    }

    /// <summary>Live: a running scene object. Sleeping: its scene is still being built. Asset: a prefab.</summary>
    internal enum ObjectState { Live, Sleeping, Asset }

    internal static class Engine
    {
        internal static ObjectState creationState = ObjectState.Live;
        /// <summary>Every GameObject not destroyed, in creation order.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>MonoBehaviours of scene objects (not assets), in creation order.</summary>
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> sleepers;
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static object New(Type type) =>
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);

        internal static bool IsLive(GameObject go) => !go.destroyed && !go.dying && go.state == ObjectState.Live && go.activeInHierarchy;
        internal static bool IsLive(MonoBehaviour mb) => !mb.destroyed && !mb.dying && IsLive(mb.gameObject);

        // ---- lifecycle -----------------------------------------------------------------------

        /// <summary>A new component wakes now, when its scene's build ends, or never (asset).</summary>
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb))
                return;
            if (mb.gameObject.state == ObjectState.Live)
                Refresh(mb);
            else if (mb.gameObject.state == ObjectState.Sleeping)
                sleepers.Add(mb);
        }

        internal static void WakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                WakeTree(child.gameObject);
        }

        /// <summary>Sends whatever Awake / OnEnable / OnDisable the behaviour's state now calls for.</summary>
        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed)
                return;
            if (!mb.awoken && IsLive(mb))
            {
                mb.awoken = true;
                startQueue.Add(mb);
                Call(mb, "Awake");
            }
            bool on = mb.awoken && mb.isEnabled && IsLive(mb);
            if (on != mb.enableSent)
            {
                mb.enableSent = on;
                Call(mb, on ? "OnEnable" : "OnDisable");
            }
            if (!IsLive(mb))
                mb.StopAllCoroutines();
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                Refresh(c);
            foreach (Transform child in go.transform.children.ToArray())
                RefreshTree(child.gameObject);
        }

        internal static void RunStarts()
        {
            for (int i = 0; i < startQueue.Count; i++)
            {
                MonoBehaviour mb = startQueue[i];
                if (mb.destroyed)
                    startQueue.RemoveAt(i--);
                else if (mb.isEnabled && IsLive(mb))
                {
                    startQueue.RemoveAt(i--);
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        internal static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isEnabled && IsLive(mb))
                    Call(mb, message);
        }

        static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m != null)
                Invoke(mb, m, null);
        }

        static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(mb, args) is IEnumerator routine)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            if (methods.TryGetValue((type, name, parameterCount), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
            return methods[(type, name, parameterCount)] = found;
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            if (go.destroyed || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                    continue;
                MethodInfo m = FindMethod(mb.GetType(), name, 1);
                if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                    Invoke(mb, m, new[] { value });
                else if ((m = FindMethod(mb.GetType(), name, 0)) != null)
                    Invoke(mb, m, null);
            }
        }

        // ---- scenes ----------------------------------------------------------------------------

        internal static void LoadScene(string name)
        {
            if (!SceneManager.scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.state != ObjectState.Asset && go.transform.parent is null && !go.dontDestroyOnLoad)
                    DestroyNow(go);
            SceneManager.activeScene = name;

            ObjectState savedState = creationState;
            List<MonoBehaviour> savedSleepers = sleepers, woken = sleepers = new List<MonoBehaviour>();
            creationState = ObjectState.Sleeping;
            try
            {
                build();
            }
            finally
            {
                creationState = savedState;
                sleepers = savedSleepers;
            }
            foreach (GameObject go in objects)
                if (go.state == ObjectState.Sleeping)
                    go.state = ObjectState.Live;
            foreach (MonoBehaviour mb in woken)
                Refresh(mb);
        }

        // ---- destruction -----------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, t > 0f ? Time.now + t : double.NegativeInfinity));

        internal static void ProcessDestroys()
        {
            // Destroys requested by OnDestroy are carried out in the same frame.
            for (int pass = 0; pass < 100; pass++)
            {
                var due = destroyQueue.FindAll(d => d.due <= Time.now + 1e-6);
                if (due.Count == 0)
                    return;
                destroyQueue.RemoveAll(d => d.due <= Time.now + 1e-6);
                foreach (var d in due)
                    DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed || obj.dying)
                return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    g.dying = true;
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        Refresh(c);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken)
                            Call(mb, "OnDestroy");
                go.transform.Attach(null);
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                        c.destroyed = true;
                }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                c.dying = true;
                Refresh(c);
                if (c is MonoBehaviour mb && mb.awoken)
                    Call(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, tree);
        }

        internal static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            startQueue.Clear();
            destroyQueue.Clear();
            Coroutine.all.Clear();
            creationState = ObjectState.Live;
            sleepers = null;
        }
    }
}
