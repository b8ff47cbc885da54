namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Values start at 1, so a default value matches no member.
  /// </summary>
  public enum LeaderboardTimeSpan
  {
    /// <summary> Indicates a time span of 1 day.</summary>
    Daily = 1,
    /// <summary> Indicates a time span of 7 days.</summary>
    Weekly = 2,
    /// <summary> Indicates results for all time.</summary>
    AllTime = 3,
  }
}
