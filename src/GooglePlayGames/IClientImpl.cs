#if UNITY_ANDROID || UNITY_IOS
namespace GooglePlayGames
{
  using GooglePlayGames.Native.PInvoke;

  internal interface IClientImpl
  {
    // Create a platform configuration, to be used in a call to
    // IPlayGamesClient.SetPlatformConfiguration. The base class should record
    // the platform specific configuration, and allow it to be manipulated by
    // calls on the base class. On the future call to
    // IPlayGamesClient.Authenticate the PlatformConfiguration will be provided
    // to the platform specific client implementation.
    PlatformConfiguration CreatePlatformConfiguration();

    // Create a Token Client, which is used to authorize the application to act
    // on behalf of the current player.
    TokenClient CreateTokenClient();
  }
}
#endif
