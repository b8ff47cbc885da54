namespace GooglePlayGames.BasicApi.Events
{
  /// <summary>
  /// Visibility of an event. Hidden events will not show up in a call to
  /// FetchAllEvents, and are considered visibility only to the specific
  /// game-player who hid the event. Hidden events can be retrieved via
  /// FetchEvents and IN C++ they will show up on queries to FetchAllEvents.
  /// </summary>
  public enum EventVisibility
  {
    /// <summary>
    /// Event visibility is hidden from default queries.
    /// </summary>
    Hidden = 1,
    /// <summary>
    /// Event visibility is revealed (i.e., not hidden).
    /// </summary>
    Revealed = 2,
  }
}
