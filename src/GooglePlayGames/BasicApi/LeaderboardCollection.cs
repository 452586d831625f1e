namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection to view/modify.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The public leaderboard collection. Public scores include a player's scores for all circles.
        /// </summary>
        Public = 1,

        /// <summary>
        /// The social leaderboard collection. A social leaderboard only includes a player's scores for
        /// the selected circles.
        /// </summary>
        Social = 2,
    }
}
