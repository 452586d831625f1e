namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Data source for load requests. This determines whether a request is
    /// served from the local cache only or if it should attempt to go to
    /// the network directly.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// ReadCacheOrNetwork is 0, so it is the value an unset DataSource takes.
        /// </summary>
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
