namespace GooglePlayGames {
  using Types = GooglePlayGames.Android.Types;
  using GooglePlayGames.BasicApi;
  using GooglePlayGames.OurUtils;
  using UnityEngine;

  /// <summary>
  /// Factory for the Play Games Android client.
  /// </summary>
  internal class PlayGamesClientFactory {
    /// <summary>
    /// Gets the platform play games client.
    /// </summary>
    /// <returns>The platform play games client.</returns>
    internal static IPlayGamesClient GetPlatformPlayGamesClient() {
      return new DummyClient();
    }
  }
}
