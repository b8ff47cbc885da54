namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Data source to use when loading something.
  /// </summary>
  public enum DataSource
  {
    /// <summary>
    /// Read from the cache. If the data is not in the cache, fetch it from the
    /// network.
    /// </summary>
    ReadCacheOrNetwork,

    /// <summary>
    /// Fetch from the network directly, bypassing the cache entirely.
    /// </summary>
    ReadNetworkOnly
  }
}
