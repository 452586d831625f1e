namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

    /// <summary>
    /// The Client Implementation interface.
    /// This has been refactored out to ease the development of alternate
    /// implementation delegates to support non-Android platforms.
    /// </summary>
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(string playerId, bool reset);

        /// <summary>
        /// Takes a raw native client pointer. The outcome comes through the callback as a status
        /// code plus stats, not as a return value.
        /// </summary>
        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);
    }

    /// <summary>
    /// Reports a progress value for an id as a double, and the callback gets a bool for the
    /// outcome.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    /// <summary>
    /// The string getters return their value directly and must run off the UI thread. The callback
    /// versions deliver results later.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Returns the OAuth access code for the authenticated player.
        /// This method must be called off the UI thread.
        /// </summary>
        string GetAccessToken();

        /// <summary>
        /// Retrieves the id token which can be used to authenticate access
        /// to a resource server. The result is returned via a callback.
        /// </summary>
        /// <param name="serverClientId">Server client identifier.</param>
        /// <param name="idTokenCallback">id token callback.  If an id token
        /// is generated, then the first parameter is an ok status and the
        /// second parameter is the id token.</param>
        void GetIdToken(
            string serverClientId,
            Action<string> idTokenCallback);

        /// <summary>
        /// Returns the email address for the authenticated player.
        /// This method must be called off the UI thread.
        /// </summary>
        /// <remarks> It requires that the Email scope is added to the configuration builder.</remarks>
        string GetEmail();

        /// <summary>
        /// Returns the email address for the authenticated player via callback asynchronously.
        /// This method is only valid to call after a user has been authenticated.
        /// </summary>
        /// <remarks> It requires that the Email scope is added to the configuration builder.</remarks>
        /// <param name="callback">The callback to invoke with the result from this method.</param>
        void GetEmail(Action<CommonStatusCodes, string> callback);

        /// <summary>
        /// Sets the rationale for the permission dialog.
        /// </summary>
        /// <param name="rationale">Rationale.</param>
        void SetRationale(string rationale);
    }
}
