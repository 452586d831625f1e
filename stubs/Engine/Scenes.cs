// Stand-in for the Unity engine: scenes, loaded by the builders the start registers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A scene load in progress; done once the scene is built.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Loads a scene at the end of the frame: the old objects go, the builder makes the new ones.</summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        static string next;
        static AsyncOperation nextOperation;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            next = sceneName;
            nextOperation = new AsyncOperation();
            return nextOperation;
        }

        /// <summary>Carries out a requested load; the host calls it at the end of each frame.</summary>
        internal static void FinishLoad()
        {
            if (next == null) return;
            string sceneName = next;
            AsyncOperation op = nextOperation;
            next = null;
            World.UnloadScene();
            active = new Scene { name = sceneName };
            Time.timeSinceLevelLoad = 0f;
            Debug.Log("Scene loaded: " + sceneName);
            World.Build(builders[sceneName]);
            op.isDone = true;
        }

        internal static void Reset()
        {
            builders.Clear();
            active = default;
            next = null;
        }
    }
}
