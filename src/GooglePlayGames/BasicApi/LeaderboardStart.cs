namespace GooglePlayGames.BasicApi
{
    /// <summary>
    ///  Enum for the first rank to display in the leaderboard UI.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// The top scores.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Player centered.
        /// </summary>
        PlayerCentered = 2,
    }
}
