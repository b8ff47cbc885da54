namespace GooglePlayGames.BasicApi.Nearby
{
  /// <summary>
  /// Handler for receiving notifications that other devices are nearby.
  /// </summary>
  public interface IDiscoveryListener
  {
    /// <summary>
    /// Called after startAdvertising has been called and some other device
    /// is seen via its discovery protocol.
    /// </summary>
    /// <param name="discoveredEndpoint">The details of the remote
    /// device.</param>
    void OnEndpointFound(EndpointDetails discoveredEndpoint);

    /// <summary>
    /// Called after startAdvertising has been called and some other device
    /// is no longer available.  This method will only be seen if the remote
    /// device goes away without properly disconnecting since the call being
    /// talked about here is *lost*.
    /// </summary>
    /// <param name="lostEndpointId">The id of the remote device.</param>
    void OnEndpointLost(string lostEndpointId);
  }
}
