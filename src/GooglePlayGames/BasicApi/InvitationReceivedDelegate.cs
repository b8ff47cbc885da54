namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Delegate called when an invitation is received.
  /// </summary>
  /// @param invitation
  /// @param shouldAutoAccept true if the game should automatically accept the
  /// invitation with no user interaction.  This is typically true when the
  /// player selects an invitation from an alternative notification surface
  /// and then returns to the game.  The player has already seen the invitation
  /// and chose to accept.  So, the game does not need to show the invitation.
  public delegate void InvitationReceivedDelegate(
      Multiplayer.Invitation invitation,
      bool shouldAutoAccept
  );
}
