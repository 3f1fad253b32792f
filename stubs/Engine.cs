// Stand-in for the Unity engine's player loop, which can't be had here: the host (the example, or a
// test) starts it on a scene and runs its frames. It keeps Unity's order: Awake when a component is
// added to an active object (after the whole scene is built, on a scene load), Start before its first
// Update, coroutines after the frame's Updates, scene loads at the end of the frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 1f / 60;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static double time;
        static Action<string> buildScene;
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static List<MonoBehaviour> waking;
        static MainThreadContext context;

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Installs the main thread's SynchronizationContext on the calling thread, then has the host
        /// build the first scene. sceneBuilder lays out a scene by its name.
        /// </summary>
        public static void Start(Action<string> sceneBuilder, string firstScene)
        {
            context = new MainThreadContext();
            SynchronizationContext.SetSynchronizationContext(context);
            buildScene = sceneBuilder;
            QuitRequested = false;
            Load(firstScene);
        }

        /// <summary>One frame of 1/60 s, on the main thread, whose context it keeps installed.</summary>
        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            context.RunPosted();
            frame++;
            time += FrameSeconds;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started).ToList())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.finished && coroutine.Ready)
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(c => c.finished);
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        internal static AsyncOperation RequestLoad(string sceneName)
        {
            pendingScene = sceneName;
            return pendingOperation ??= new AsyncOperation();
        }

        internal static void Added(MonoBehaviour behaviour)
        {
            if (behaviour.awoken || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            behaviour.awoken = true;
            if (waking != null)
            {
                waking.Add(behaviour);
            }
            else
            {
                behaviour.Call("Awake");
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        /// <summary>Every object of the scene is destroyed, then the host builds the named one.</summary>
        static void Load(string sceneName)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken).ToList())
            {
                behaviour.Call("OnDestroy");
            }
            objects.Clear();
            coroutines.Clear();
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            SceneName = sceneName;
            waking = new List<MonoBehaviour>();
            buildScene(sceneName);
            List<MonoBehaviour> built = waking;
            waking = null;
            foreach (MonoBehaviour behaviour in built)
            {
                behaviour.Call("Awake");
            }
            if (operation != null)
            {
                operation.isDone = true;
            }
        }

        /// <summary>Callbacks posted from any thread run on the main thread at the start of a frame.</summary>
        class MainThreadContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                posted.Enqueue((callback, state));
            }

            public void RunPosted()
            {
                int count = posted.Count;
                while (count-- > 0 && posted.TryDequeue(out (SendOrPostCallback callback, object state) item))
                {
                    try
                    {
                        item.callback(item.state);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.ToString());
                    }
                }
            }
        }
    }
}
