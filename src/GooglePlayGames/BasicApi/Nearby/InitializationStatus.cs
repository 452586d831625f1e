namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Enumeration indicating the possible outcomes of an attempt to initialize Nearby Connections.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Initialization successful.
        /// </summary>
        Success,

        /// <summary>
        /// Could not initialize because an update to Google Play Services is required.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// Could not initialize because of an internal error in the plugin code.
        /// </summary>
        InternalError
    }
}
