// Stand-in for the Unity engine: the host entry that the start and the tests drive (scenes, prefabs, frames).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Does the engine's part: registers scenes and prefabs, loads scenes and runs frames.</summary>
    public static partial class EngineHost
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        /// <summary>Simulated length of one frame, in seconds.</summary>
        public static float FrameTime { get; set; } = 1f / 30f;
        public static bool QuitRequested { get; internal set; }

        /// <summary>Registers a scene builder under its name.</summary>
        public static void RegisterScene(string name, Action builder) => SceneManager.builders[name] = builder;

        /// <summary>Registers an asset under its Resources path; a GameObject becomes a prefab that gets no messages.</summary>
        public static void RegisterPrefab(string path, Object asset)
        {
            if (asset is GameObject go) go.isAsset = true;
            prefabs[path] = asset;
        }

        /// <summary>A new prefab root: it and its children get no messages until instantiated.</summary>
        public static GameObject NewPrefab(string name, params Type[] components)
        {
            GameObject go = null;
            World.Build(() =>
            {
                go = new GameObject(name);
                go.isAsset = true;
                foreach (Type t in components) go.AddComponent(t);
            });
            return go;
        }

        /// <summary>Loads a scene now and runs one frame.</summary>
        public static void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
            SceneManager.FinishLoad();
            Step();
        }

        /// <summary>Runs one frame: Start, physics, Update, invokes and coroutines, LateUpdate, OnGUI, then destroys and scene loads.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            World.StartPending();
            Physics2D.Step();
            World.Broadcast("Update");
            Coroutines.RunInvokes();
            Coroutines.Resume();
            World.Broadcast("LateUpdate");
            GUI.BeginFrame();
            World.Broadcast("OnGUI");
            World.FlushDestroyed();
            SceneManager.FinishLoad();
            Input.EndFrame();
            if (QuitRequested) World.Broadcast("OnApplicationQuit");
        }

        /// <summary>Runs frames for that many seconds of unscaled time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += FrameTime) Step();
        }

        /// <summary>Clears the world: every object, scene, prefab, coroutine and the clock.</summary>
        public static void Reset()
        {
            World.Clear();
            Coroutines.Clear();
            SceneManager.Reset();
            prefabs.Clear();
            Time.Reset();
            PlayerPrefs.Reload();
            QuitRequested = false;
        }
    }
}
