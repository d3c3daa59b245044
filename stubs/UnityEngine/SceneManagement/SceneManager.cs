// Stand-in for the engine's SceneManager and Scene (UnityEngine.SceneManagement): scenes by name, loaded empty, with the load events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public enum UnloadSceneOptions
    {
        None,
    }

    public struct Scene : IEquatable<Scene>
    {
        readonly int handleValue;

        internal Scene(int handle)
        {
            handleValue = handle;
        }

        public int handle
        {
            get { return handleValue; }
        }

        public string name
        {
            get { return SceneManager.NameOf(handleValue); }
        }

        public bool isLoaded
        {
            get { return SceneManager.IsLoaded(handleValue); }
        }

        public bool IsValid()
        {
            return handleValue != 0 && name != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            int h = handleValue;
            return GameObject.AllObjects().Where(g => !g.destroyed && g.transform.parent == null && g.scene.handleValue == h).ToArray();
        }

        public bool Equals(Scene other)
        {
            return handleValue == other.handleValue;
        }

        public override bool Equals(object obj)
        {
            return obj is Scene other && Equals(other);
        }

        public override int GetHashCode()
        {
            return handleValue;
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.handleValue == b.handleValue;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.handleValue != b.handleValue;
        }
    }

    public static class SceneManager
    {
        sealed class Entry
        {
            public string Name;
            public bool Loaded;
        }

        static readonly Dictionary<int, Entry> scenes = new Dictionary<int, Entry>();
        static readonly List<int> loadOrder = new List<int>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        static int nextHandle = 1;
        static Scene active;
        static Scene dontDestroy;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        static SceneManager()
        {
            ResetScenes();
        }

        internal static void ResetScenes()
        {
            scenes.Clear();
            loadOrder.Clear();
            pending.Clear();
            dontDestroy = NewScene("DontDestroyOnLoad");
            loadOrder.Remove(dontDestroy.handle);
            active = NewScene("Untitled");
        }

        static Scene NewScene(string name)
        {
            int handle = nextHandle++;
            scenes[handle] = new Entry { Name = name, Loaded = true };
            loadOrder.Add(handle);
            return new Scene(handle);
        }

        internal static Scene DontDestroyOnLoadScene
        {
            get { return dontDestroy; }
        }

        internal static string NameOf(int handle)
        {
            return scenes.TryGetValue(handle, out Entry e) ? e.Name : null;
        }

        internal static bool IsLoaded(int handle)
        {
            return scenes.TryGetValue(handle, out Entry e) && e.Loaded;
        }

        public static int sceneCount
        {
            get { return loadOrder.Count; }
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
                return false;
            Scene previous = active;
            active = scene;
            if (previous != scene)
                activeSceneChanged?.Invoke(previous, scene);
            return true;
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene(loadOrder[index]);
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (int handle in loadOrder)
                if (scenes[handle].Name == name)
                    return new Scene(handle);
            return default(Scene);
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            // Unity accepts only root objects here; this stub moves the root of whatever object it
            // is given.
            go.transform.root.gameObject.MoveToScene(scene);
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// Unity loads a scene only on the next frame and refuses names that are not in the build;
        /// here any name makes an empty scene at once, and sceneLoaded fires before this call
        /// returns.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Debug.Log("SceneManager.LoadScene " + sceneName + " (" + mode + ")");
            if (mode == LoadSceneMode.Single)
                foreach (int handle in loadOrder.ToArray())
                    Unload(new Scene(handle));
            Scene scene = NewScene(sceneName);
            if (mode == LoadSceneMode.Single || !active.isLoaded)
                SetActiveScene(scene);
            Time.LevelLoaded();
            sceneLoaded?.Invoke(scene, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation operation = new AsyncOperation();
            operation.Activate = () => LoadScene(sceneName, mode);
            pending.Add(operation);
            return operation;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return UnloadSceneAsync(GetSceneByName(sceneName));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            return UnloadSceneAsync(scene, UnloadSceneOptions.None);
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options)
        {
            // Unity refuses to unload the last loaded scene; here the unload goes through, leaving
            // no scene loaded and the active scene unchanged.
            if (!scene.IsValid() || !scene.isLoaded)
                return null;
            AsyncOperation operation = new AsyncOperation();
            operation.Activate = () => Unload(scene);
            pending.Add(operation);
            return operation;
        }

        static void Unload(Scene scene)
        {
            if (!scene.isLoaded)
                return;
            Debug.Log("SceneManager.UnloadScene " + scene.name);
            foreach (GameObject root in scene.GetRootGameObjects())
                root.DestroyNow();
            scenes[scene.handle].Loaded = false;
            loadOrder.Remove(scene.handle);
            sceneUnloaded?.Invoke(scene);
            if (active == scene && loadOrder.Count > 0)
                SetActiveScene(new Scene(loadOrder[0]));
        }

        /// <summary>Called by the frame loop at the start of a frame: the asynchronous loads and unloads asked for before it go through.</summary>
        internal static void RunPending()
        {
            foreach (AsyncOperation operation in pending.ToArray())
            {
                pending.Remove(operation);
                operation.Loaded();
            }
        }
    }
}
