/*
 * Holds the leaderboard table as an asset, with one entry per board giving its name and an Android
 * and an iOS id; Leaderboards picks the iOS id on iPhone and the Android one elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ultimate
{
    [System.Serializable]
    public class LeaderBoardItem
    {
        public string leaderBoardName;
        public string android;
        public string ios;
    }

    /// <summary>
    /// The game's leaderboards: 0 experience, 1 kills.
    /// </summary>
    [System.Serializable]
    public class LeaderBoardScriptable : ScriptableObject
    {
        static LeaderBoardScriptable leaderBoardScriptable;

        public List<LeaderBoardItem> LeaderBoardList = new List<LeaderBoardItem>();

        /// <summary>
        /// Loaded on first access and cached in the static field; a null result is loaded again on
        /// the next access.
        /// </summary>
        public static LeaderBoardScriptable Init
        {
            get
            {
                if (leaderBoardScriptable == null)
                {
                    leaderBoardScriptable = Ultility.LoadScriptableObject<LeaderBoardScriptable>("LeaderBoardScriptable");
                }
                return leaderBoardScriptable;
            }
        }
    }
}
