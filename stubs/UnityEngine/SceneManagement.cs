// Stand-in for Unity's SceneManager, Scene and AsyncOperation (not the engine; a scene is what the host registered for its build index).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // A scene load: progress steps by a tenth a frame; a held load waits at 0.9.
    public class AsyncOperation : YieldInstruction
    {
        internal int scene, step;
        internal LoadSceneMode mode;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        readonly int handle;   // build index + 1; 0 is no scene

        internal Scene(int buildIndex)
        {
            handle = buildIndex + 1;
        }

        public int buildIndex => handle - 1;
        public string name => SceneManager.registered.TryGetValue(buildIndex, out var s) ? s.name : null;
        /// <summary>
        /// Unity reads a scene's path from the build settings; this stub builds it from the
        /// registered name under one fixed folder and gives null for an unregistered index.
        /// </summary>
        public string path => name == null ? null : "Assets/Scenes/" + name + ".unity";
        public bool IsValid() => handle > 0;
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, (string name, Action build)> registered = new Dictionary<int, (string, Action)>();
        internal static readonly List<int> loaded = new List<int>();
        internal static int activeIndex = -1;
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static int sceneCount => loaded.Count;
        public static Scene GetActiveScene() => new Scene(activeIndex);
        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (!registered.ContainsKey(sceneBuildIndex))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded: not registered");
                return null;
            }
            var op = new AsyncOperation { scene = sceneBuildIndex, mode = mode };
            loads.Add(op);
            return op;
        }

        // Destroys the scene's objects now (OnDisable, OnDestroy).
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            if (!loaded.Contains(sceneBuildIndex))
            {
                return null;
            }
            // Unity unloads over later frames and refuses to unload the last loaded scene; this
            // stub destroys the roots at once, returns an operation already done, and will unload
            // the only scene, leaving no active scene (-1).
            Unload(sceneBuildIndex);
            return new AsyncOperation { scene = sceneBuildIndex, progress = 1, isDone = true };
        }

        // Once a frame: progress 0.1 .. 0.9, then activation on a later frame once allowed.
        internal static void StepLoads()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.step < 9)
                {
                    op.step++;
                    op.progress = op.step / 10f;
                }
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    Load(op.scene, op.mode, op);
                }
            }
        }

        // Builds the scene and wakes its active objects in creation order; a Single load then
        // removes the other scenes.
        internal static void Load(int index, LoadSceneMode mode, AsyncOperation op)
        {
            int before = activeIndex;
            int[] oldScenes = mode == LoadSceneMode.Single ? loaded.ToArray() : new int[0];
            // The old roots, taken before the build, so that reloading a loaded scene replaces it.
            GameObject[] oldRoots = Loop.objects.Where(go => go.transform.parent == null && oldScenes.Contains(go.sceneIndex)).ToArray();
            if (mode == LoadSceneMode.Single)
            {
                activeIndex = index;
            }
            loaded.Remove(index);
            loaded.Add(index);
            Loop.buildingScene = index;
            try
            {
                registered[index].build();
            }
            finally
            {
                Loop.buildingScene = -1;
            }
            foreach (MonoBehaviour m in Loop.behaviours.Where(m => m.gameObject.SceneIndex == index).ToArray())
            {
                Loop.Wake(m);
            }
            if (op != null)
            {
                op.progress = 1;
                op.isDone = true;
            }
            sceneLoaded?.Invoke(new Scene(index), mode);
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in oldRoots)
                {
                    Loop.Kill(go);
                }
                foreach (int other in oldScenes)
                {
                    if (other != index)
                    {
                        loaded.Remove(other);
                    }
                    sceneUnloaded?.Invoke(new Scene(other));
                }
                if (before != index)
                {
                    activeSceneChanged?.Invoke(new Scene(before), new Scene(index));
                }
            }
        }

        static void Unload(int index)
        {
            foreach (GameObject go in Loop.objects.Where(go => go.transform.parent == null && go.sceneIndex == index).ToArray())
            {
                Loop.Kill(go);
            }
            loaded.Remove(index);
            sceneUnloaded?.Invoke(new Scene(index));
            if (activeIndex == index)
            {
                activeIndex = loaded.Count > 0 ? loaded[0] : -1;
                activeSceneChanged?.Invoke(new Scene(index), new Scene(activeIndex));
            }
        }

        internal static void Clear()
        {
            registered.Clear();
            loaded.Clear();
            loads.Clear();
            activeIndex = -1;
        }
    }
}
