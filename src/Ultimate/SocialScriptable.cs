/*
 * Holds two social flags in an asset that is loaded the first time Init is read and then cached in
 * a static field. It exposes the leaderboard and achievement assets through properties that call
 * their own Init accessors on every read.
 */
using UnityEngine;

namespace Ultimate
{
    [System.Serializable]
    public class SocialScriptable : ScriptableObject
    {
        static SocialScriptable socialScriptable;
        public bool showSocial;
        public bool Active;

        public static SocialScriptable Init
        {
            get
            {
                if(socialScriptable == null)
                {
                    socialScriptable = Ultility.LoadScriptableObject<SocialScriptable>("SocialScriptable");
                }
                
                return socialScriptable;
            }
        }

        /// <summary>
        /// UltimateScriptable reaches the leaderboard asset through this property.
        /// </summary>
        public LeaderBoardScriptable LeadBoardScriptable
        {
            get
            {
                return LeaderBoardScriptable.Init;
            }
        }

        public AchievementScriptable AchievementScriptable
        {
            get
            {
                return Ultimate.AchievementScriptable.Init;
            }
        }
    }
}
