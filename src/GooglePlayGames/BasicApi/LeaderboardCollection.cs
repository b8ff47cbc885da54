namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Values start at 1, so a default value matches neither member.
  /// </summary>
  public enum LeaderboardCollection
  {
    /// <summary> Indicates that the leaderboard is rooted under the player with
    /// the specified scoreboard ID. </summary> 
    Public = 1,
    /// <summary> Indicates that this leaderboard is social (the root is the
    /// player). </summary> 
    Social = 2,
  }
}
