#if UNITY_ANDROID || UNITY_IOS
namespace GooglePlayGames
{
  /// <summary>
  /// Gets tokens that can be used on the client to authenticate to 3rd
  /// party servers to prove a player has signed into NGS.
  /// </summary>
  internal interface TokenClient
  {
    /// <summary>
    /// Gets the verified email associated with the currenly logged in user.
    /// </summary>
    /// <returns>The email (null if no email or email not verified) </returns>
    string GetEmail();

    /// <summary>
    /// Gets the oauth2 access token, if available. Does not seek any access
    /// grants, only returns the access token if one is currently available for
    /// use
    /// </summary>
    /// <returns>The access token.</returns>
    string GetAccessToken();

    /// <summary>
    /// Gets the authorization code if one exists.  This code can be exchanged
    /// by the server for an access token and refresh token for the player
    /// specified by the player id field.  In order to receive a code, the
    /// server client ID must be specified.
    /// </summary>
    /// <returns>The authorization code (or null)</returns>
    /// <param name="serverClientId">Server client identifier from the Google
    /// Developer Console. (required)</param>
    string GetAuthorizationCode(string serverClientId);

    /// <summary>
    /// Gets a JWT token that represents this client.  The token is signed
    /// using a secret associated with the selected server Client ID.  This
    /// token allows the server to verify the identity of the player based on
    /// the JWT token.
    /// </summary>
    /// <returns>The identifier token signed by the client secret.</returns>
    /// <param name="serverClientId">Server client identifier from the Google
    /// Developer Console. (required)</param>
    string GetIdToken(string serverClientId);
  }
}
#endif
