namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Specify how to start the leaderboard query.
  /// </summary>
  public enum LeaderboardStart
  {
    /// <summary> Indicates to start viewing from the top. </summary>
    TopScores = 1,
    /// <summary> Indicates to start where the player is. </summary>
    PlayerCentered = 2,
  }
}
