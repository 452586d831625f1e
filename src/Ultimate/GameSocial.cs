using System;
using UnityEngine;

namespace Ultimate
{
    /// <summary>
    /// Signs the local player in to the platform's social service and shows its leaderboards.
    /// </summary>
    public class GameSocial
    {
        static GameSocial instance;

        public static GameSocial Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameSocial();
                }
                return instance;
            }
        }

        /// <summary>
        /// Runs onSignedIn at once when signed in, else after a successful sign-in; not on failure.
        /// </summary>
        public void SignIn(Action onSignedIn)
        {
            if (Social.localUser.authenticated)
            {
                onSignedIn();
                return;
            }
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    onSignedIn();
                }
                else
                {
                    Debug.Log("Social sign-in failed");
                }
            });
        }

        public void ShowLeaderboard()
        {
            SignIn(Social.ShowLeaderboardUI);
        }
    }
}
