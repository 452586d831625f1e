using UnityEngine;

namespace Ultimate
{
    /// <summary>
    /// One leaderboard of LeaderBoardScriptable, by index.
    /// </summary>
    public class Leaderboards
    {
        LeaderBoardItem item;

        public Leaderboards(int index)
        {
            item = LeaderBoardScriptable.Init.LeaderBoardList[index];
        }

        /// <summary>
        /// The iOS id on iPhone, the Android id elsewhere.
        /// </summary>
        string Id
        {
            get { return Application.platform == RuntimePlatform.IPhonePlayer ? item.ios : item.android; }
        }

        /// <summary>
        /// Signs in first when needed; nothing is reported if sign-in fails.
        /// </summary>
        public void ReportScore(long score)
        {
            string id = Id;
            GameSocial.Instance.SignIn(() => Social.ReportScore(score, id, (bool success) =>
            {
                Debug.Log((success ? "Reported score " : "Failed to report score ") + score + " to " + item.leaderBoardName);
            }));
        }
    }
}
