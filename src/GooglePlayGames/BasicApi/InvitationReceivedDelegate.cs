#if UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS) || UNITY_WP_8_1 || UNITY_WINDOWS

namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Callback used to alert the game about an invitation that has been received
    /// from a friend or a quickgame. The game can choose to prompt the player
    /// to accept or decline the invitation, or it can automatically accept the
    /// invitation if shouldAutoAccept is true (when the user chooses to accept the
    /// invitation from the notification popup or from the "My Notifications"
    /// dialog).
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
#endif
