// A plain stand-in for the Unity engine's scene manager, not the engine itself: the host registers
// the build's scenes in order, each with the code that lays it out; loads run at the end of a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action layOut)> build = new List<(string, Action)>();
        static readonly List<(int index, LoadSceneMode? mode)> pending = new List<(int, LoadSceneMode?)>();
        static int active = -1, loading = -1;

        /// <summary>The scene that a new object belongs to: the one being laid out, else the active one.</summary>
        internal static int Current => loading >= 0 ? loading : active;

        public static void AddToBuild(string sceneName, Action layOut) => build.Add((sceneName, layOut));

        public static Scene GetActiveScene() => new Scene { buildIndex = active, name = active >= 0 ? build[active].name : null };

        public static void LoadScene(string sceneName) => pending.Add((build.FindIndex(s => s.name == sceneName), LoadSceneMode.Single));

        public static void LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => pending.Add((sceneBuildIndex, mode));

        public static void UnloadSceneAsync(int sceneBuildIndex) => pending.Add((sceneBuildIndex, null));

        internal static void LoadPending()
        {
            var jobs = pending.ToList();
            pending.Clear();
            foreach ((int index, LoadSceneMode? mode) in jobs)
            {
                if (index < 0 || index >= build.Count)
                {
                    Debug.LogError("Scene " + index + " is not in the build");
                    continue;
                }
                if (mode == null)
                {
                    Engine.Destroy(root => root.scene == index);
                    continue;
                }
                if (mode == LoadSceneMode.Single)
                {
                    Engine.Destroy(root => true);
                    active = index;
                }
                loading = index;
                build[index].layOut();
                loading = -1;
            }
        }

        internal static void Reset()
        {
            build.Clear();
            pending.Clear();
            active = loading = -1;
        }
    }
}
