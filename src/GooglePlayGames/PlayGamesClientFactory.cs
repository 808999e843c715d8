/*
 * Chooses the Play Games client: a DummyClient inside the Unity editor and an AndroidClient on a
 * device. PluginVersion holds the plugin's version constants.
 */
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient() {
            if (Application.isEditor) {
                return new DummyClient();
            } else {
                return new AndroidClient();
            }

        }
    }

    public class PluginVersion {
        public const int VersionInt = 2306;
        public const string VersionString = "0.9.02";
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
