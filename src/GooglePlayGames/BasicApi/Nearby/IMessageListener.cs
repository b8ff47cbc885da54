namespace GooglePlayGames.BasicApi.Nearby
{
  /// <summary>
  /// Handler for receiving notifications regarding nearby messages
  /// </summary>
  public interface IMessageListener
  {
    /// <summary>
    /// Called when another device has sent us a message. Check data.Length to
    /// verify a full payload was received.
    /// </summary>
    /// <param name="remoteEndpointId">The id of the sender.</param>
    /// <param name="data">The data received from the Nearby device.</param>
    /// <param name="isReliableMessage">If set to <c>true</c> is reliable
    /// message.</param>
    void OnMessageReceived(string remoteEndpointId, byte[] data,
        bool isReliableMessage);

    /// <summary>
    /// Called when a remote endpoint is disconnected.
    /// </summary>
    /// <param name="remoteEndpointId">The id of the Nearby device.</param>
    void OnRemoteEndpointDisconnected(string remoteEndpointId);
  }
}
