using System.Collections;
using UnityEngine;

namespace Dralaza
{
    /// <summary>
    /// Saving and loading data as JSON in PlayerPrefs, and a wait in unscaled time.
    /// </summary>
    public static class Utility
    {
        public static void SaveData<T>(T data, string key)
        {
            PlayerPrefs.SetString(key, JsonUtility.ToJson(data));
        }

        /// <summary>
        /// The JSON saved under key, read into a new instance; without a save, a copy of the
        /// resource at resourcesPath, so the asset itself is never changed.
        /// </summary>
        public static T LoadDataScriptableObj<T>(string key, string resourcesPath) where T : ScriptableObject
        {
            if (PlayerPrefs.HasKey(key))
            {
                T data = ScriptableObject.CreateInstance<T>();
                JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(key), data);
                return data;
            }
            return Object.Instantiate(Resources.Load<T>(resourcesPath));
        }

        /// <summary>
        /// Waits the given seconds of real time, so it also ends while timeScale is 0.
        /// </summary>
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }
}
