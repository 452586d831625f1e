using UnityEngine;

namespace Tests
{
    /// <summary>Plays from Scn_Home into Scn_Gameplay as a player does, with a fixed random seed.</summary>
    public abstract class GameplayTest : GameTest
    {
        /// <summary>Start, Play with the selected character, and the tutorial turned off for good.</summary>
        protected void EnterGameplay(int seed = 1)
        {
            Random.InitState(seed);
            Run("tap Start", "wait 2", "tap Play", "wait 6", "tap TutorialNo", "tap TutorialNo", "tap TutorialOk");
        }

        /// <summary>Attacks both sides, a tap each 0.75 s, for that many rounds.</summary>
        protected void Fight(int rounds)
        {
            for (int i = 0; i < rounds; i++) Run("tap LEFT", "wait 0.75", "tap RIGHT", "wait 0.75");
        }
    }
}
