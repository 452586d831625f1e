/*
 * Holds the achievement table as an asset, with one entry per achievement giving its name, an
 * Android and an iOS id, and the progress reported for it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ultimate
{
    [System.Serializable]
    public class AchievementItem
    {
        public string achievementName;
        public string android;
        public string ios;
        /// <summary>
        /// The progress reported for it, 0 to 100.
        /// </summary>
        public float process;
    }

    [System.Serializable]
    public class AchievementScriptable : ScriptableObject
    {
        static AchievementScriptable achievementScriptable;

        public List<AchievementItem> AchievementList = new List<AchievementItem>();

        /// <summary>
        /// Loads the asset named AchievementScriptable on first access and caches it in the static
        /// field; while the load returns null, each access tries again.
        /// </summary>
        public static AchievementScriptable Init
        {
            get
            {
                if (achievementScriptable == null)
                {
                    achievementScriptable = Ultility.LoadScriptableObject<AchievementScriptable>("AchievementScriptable");
                }
                return achievementScriptable;
            }
        }
    }
}
