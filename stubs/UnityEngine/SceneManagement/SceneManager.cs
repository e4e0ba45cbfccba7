// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes by name. Loading a scene tells the host program
// (SceneLoadRequested), which creates that scene's context entry point; scenes themselves are not written.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single, Additive }

    public struct Scene {
        internal readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name { get { return SceneManager.NameOf(handle); } }
        public bool isLoaded { get { return SceneManager.NameOf(handle) != null; } }
        public bool IsValid() { return handle != 0; }
        /// <summary>
        /// Here the build index is the load handle minus one, so it follows load order; in Unity it
        /// is the scene's place in the build settings.
        /// </summary>
        public int buildIndex { get { return handle - 1; } }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public GameObject[] GetRootGameObjects() { int h = handle; return GameObject.All.Where(g => g.sceneHandle == h && g.transform.parent == null).ToArray(); }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager {
        private static readonly Dictionary<int, string> loaded = new Dictionary<int, string> { { 1, "Main" } };
        private static int nextHandle = 2;
        internal static int ActiveHandle = 1;
        /// <summary>Raised when the game asks for a scene: the host creates the scene's content (its context entry point).</summary>
        public static event Action<string, LoadSceneMode> SceneLoadRequested;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;
        internal static string NameOf(int handle) { return loaded.TryGetValue(handle, out string n) ? n : null; }
        public static int sceneCount { get { return loaded.Count; } }
        public static Scene GetActiveScene() { return new Scene(ActiveHandle); }
        /// <summary>
        /// This stub switches to any scene, loaded or not, and always returns true; Unity returns
        /// false for a scene that is not loaded.
        /// </summary>
        public static bool SetActiveScene(Scene scene) { Scene old = GetActiveScene(); ActiveHandle = scene.handle; activeSceneChanged?.Invoke(old, scene); return true; }
        public static Scene GetSceneAt(int index) { return new Scene(loaded.Keys.ElementAt(index)); }
        public static Scene GetSceneByName(string name) { return new Scene(loaded.FirstOrDefault(p => p.Value == name).Key); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Load(sceneName, mode); }
        /// <summary>
        /// This loads a scene named "Scene" plus the index, where Unity loads the scene at that
        /// build index.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadScene("Scene" + sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) {
            AsyncOperation op = new AsyncOperation { isDone = false };
            EngineHost.EndOfFrame(() => { Load(sceneName, mode); op.Complete(); });
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { Unload(GetSceneByName(sceneName)); return new AsyncOperation(); }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { Unload(scene); return new AsyncOperation(); }

        private static void Load(string sceneName, LoadSceneMode mode) {
            if (mode == LoadSceneMode.Single) foreach (int h in loaded.Keys.ToList()) Unload(new Scene(h));
            int handle = nextHandle++;
            loaded[handle] = sceneName;
            int previous = ActiveHandle;
            if (mode == LoadSceneMode.Single) ActiveHandle = handle;
            int creating = ActiveHandle; ActiveHandle = handle;
            SceneLoadRequested?.Invoke(sceneName, mode);
            ActiveHandle = creating;
            sceneLoaded?.Invoke(new Scene(handle), mode);
        }

        private static void Unload(Scene scene) {
            if (!loaded.ContainsKey(scene.handle)) return;
            // Objects made while the scene goes (in an OnDestroy) go with it too, as Unity cleans them up.
            for (int pass = 0; pass < 8 && scene.GetRootGameObjects().Any(r => !r.dontDestroyOnLoad); pass++)
                foreach (GameObject root in scene.GetRootGameObjects()) if (!root.dontDestroyOnLoad) Object.DestroyImmediate(root);
            foreach (GameObject root in scene.GetRootGameObjects()) root.sceneHandle = -1;
            loaded.Remove(scene.handle);
            sceneUnloaded?.Invoke(scene);
        }
    }
}
