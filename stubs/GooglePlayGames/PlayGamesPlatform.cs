// Stand-in for the Google Play Games plug-in: the platform that Social hands on to. Its client comes
// from the game's own PlayGamesClientFactory; there is no games service here.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        readonly IPlayGamesClient client = PlayGamesClientFactory.GetPlatformPlayGamesClient();
        bool signedIn;

        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

        // Makes this platform Social's active one.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated => signedIn;

        public void Authenticate(Action<bool> callback) => client.Authenticate(ok =>
        {
            signedIn = ok;
            callback(ok);
        });

        public void ReportScore(long score, string board, Action<bool> callback) => client.SubmitScore(board, score, callback);
        public void ShowLeaderboardUI() => client.ShowLeaderboardUI(null);
        public void ShowLeaderboardUI(string board) => client.ShowLeaderboardUI(board);
    }
}
