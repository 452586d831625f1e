namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface representing a listener for discovering remote endpoints via Nearby Connections.
    /// </summary>
    /// <remarks>If stopDiscovering was called while processing in this method, the plugin may stop
    /// passing events to this listener.</remarks>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when a new endpoint is discovered.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when a formerly discovered endpoint is lost.
        /// </summary>
        /// <param name="lostEndpointId">The endpoint identifier fo the lost endpoint.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
