namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Timespan to view/modify leaderboard data. For example, an attempt to submit a daily turn
    /// count record in a turn-based game would submit a turn-count using the Daily timespan.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// An individual's score over the last day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// An individual's score over the last week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// An individual's score over all time.
        /// </summary>
        AllTime = 3,
    }
}
