namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Callback used to tell the game about a match status change. If the user
    /// chose to accept a match from the notification popup (or from the "My
    /// Notifications" dialog), then shouldAutoLaunch will be True. Otherwise,
    /// the user clicked on a notification and wants to see more information
    /// about the match (but hasn't taken any action on it yet).
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
