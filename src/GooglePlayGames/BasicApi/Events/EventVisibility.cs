namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Enumeration of the possible visibility parameters for an event.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Invisible event.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Visible event.
        /// </summary>
        Revealed = 2,
    }
}
