namespace GooglePlayGames.BasicApi.Multiplayer
{
  /// <summary> Delegate called when a match if relevant.</summary>
  public delegate void MatchDelegate(TurnBasedMatch match,
                                     bool shouldAutoLaunch);
}
