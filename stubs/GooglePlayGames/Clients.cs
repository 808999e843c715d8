// Stand-in for the Google Play Games plug-in's clients. DummyClient is the plain stand-in for the games
// service: sign-in answers false, and reports and boards are only printed. AndroidClient behaves
// the same, as there is no device here.
using System;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        void SubmitScore(string board, long score, Action<bool> callback);
        void ShowLeaderboardUI(string board);
    }

    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Play Games: sign-in prompted; no games service here, so not signed in");
            callback(false);
        }

        public void SubmitScore(string board, long score, Action<bool> callback)
        {
            Debug.Log($"Play Games: score {score} reported to {board}");
            callback(false);
        }

        public void ShowLeaderboardUI(string board) =>
            Debug.Log("Play Games: " + (board == null ? "all leaderboards shown" : "leaderboard " + board + " shown"));
    }
}

namespace GooglePlayGames.Android
{
    public class AndroidClient : BasicApi.DummyClient { }
}
