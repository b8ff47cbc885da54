#if UNITY_ANDROID || UNITY_IOS
namespace GooglePlayGames
{
  using System;

  // Conditional for Mono's AOT compiler, which reads from both branches even if
  // the if resolves false for the current platform.
  #if UNITY_ANDROID || UNITY_IOS
  /// <summary>
  /// Callback for method that takes a progress reporting callback.
  /// </summary>
  /// <param name="id">Identifier, such as Achievement ID or quest milestone
  /// ID.</param>
  /// <param name="progress">Progress so far made on this
  /// identifier.</param>
  /// <param name="callback">Callback method for when the operation
  /// succeeds or fails.</param>
  internal delegate void ReportProgress(string id, double progress,
                                       Action<bool> callback);
  #endif
}
#endif
