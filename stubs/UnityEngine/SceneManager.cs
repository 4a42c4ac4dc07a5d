// Stand-in for UnityEngine.SceneManagement: a build list the host registers, with an optional builder per scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal int handle;

        internal Scene(int handle, string name, int buildIndex)
        {
            this.handle = handle;
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object other) => other is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        static readonly SortedDictionary<int, (string name, Action builder)> build = new SortedDictionary<int, (string, Action)>();
        static readonly List<(AsyncOperation op, int index)> loading = new List<(AsyncOperation, int)>();
        static readonly Scene untitled = new Scene(1, "Untitled", -1);
        internal static readonly Scene DontDestroyScene = new Scene(-1, "DontDestroyOnLoad", -1);
        static Scene active = untitled;
        static int nextHandle = 1;
        static int? pendingLoad;

        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void RegisterScene(int buildIndex, string name, Action builder = null) => build[buildIndex] = (name, builder);

        public static void ClearScenes() => build.Clear();

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            // Outside a frame this stub loads the scene at once, before LoadScene returns; Unity
            // always defers LoadScene to the next frame, which this stub does only when the call
            // comes from inside a frame.
            if (Check(sceneBuildIndex) && EngineLoop.InFrame)
            {
                pendingLoad = sceneBuildIndex;
            }
            else if (build.ContainsKey(sceneBuildIndex))
            {
                Load(sceneBuildIndex);
            }
        }

        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!Check(sceneBuildIndex))
            {
                return null;
            }
            var op = new AsyncOperation();
            loading.Add((op, sceneBuildIndex));
            return op;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(IndexOf(sceneName));

        static int IndexOf(string sceneName) => build.FirstOrDefault(e => string.Equals(e.Value.Item1, sceneName, StringComparison.OrdinalIgnoreCase), new KeyValuePair<int, (string, Action)>(-1, default)).Key;

        static bool Check(int index)
        {
            if (!build.ContainsKey(index))
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build list.");
            }
            return build.ContainsKey(index);
        }

        internal static void EndOfFrame()
        {
            foreach ((AsyncOperation op, int index) in loading.ToArray())
            {
                // Progress here is a fixed step per end of frame, not real loading work: from zero
                // it goes 0.3, 0.6, 0.9, so with allowSceneActivation set the load happens at the
                // third frame end.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    loading.Remove((op, index));
                    Load(index);
                    op.Complete();
                }
            }
            if (pendingLoad != null)
            {
                int index = pendingLoad.Value;
                pendingLoad = null;
                Load(index);
            }
        }

        static void Load(int index)
        {
            foreach (GameObject g in EngineLoop.objects.ToArray())
            {
                if (g.transform.parent == null && !g.prefabRoot && g.scene != DontDestroyScene)
                {
                    EngineLoop.DestroyNow(g);
                }
            }
            Scene old = active;
            active = new Scene(++nextHandle, build[index].name, index);
            EngineLoop.levelLoadTime = EngineLoop.scaledTime;
            EngineLoop.Invoke(build[index].builder);
            // Objects destroyed while the scene loads are gone before any Start runs.
            EngineLoop.FlushDestroy();
            EngineLoop.Invoke(activeSceneChanged, old, active);
            EngineLoop.Invoke(sceneLoaded, active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = untitled;
            loading.Clear();
            pendingLoad = null;
            activeSceneChanged = null;
            sceneLoaded = null;
        }
    }
}
