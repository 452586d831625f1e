namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface representing a listener for sending and receiving messages from remote endpoints
    /// via Nearby Connections.
    /// </summary>
    /// <remarks>If disconnectFromEndpoint was called while processing in this method, the plugin may
    /// stop passing events to this listener.</remarks>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a payload is received from a remote endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier where this message came from.</param>
        /// <param name="data">The message's byte contents.</param>
        /// <param name="isReliableMessage">TRUE if sent reliably (via sendReliable), FALSE if sent unreliably
        /// (via sendUnreliable).</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Called when a remote endpoint has disconnected from the local one.
        /// </summary>
        /// <param name="remoteEndpointId">The endpoint identifier for the endpoint that is no longer connected.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
