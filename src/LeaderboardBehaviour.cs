/*
 * Static helpers that link level identifiers to leaderboards. UploadScore and ShowLeaderboard
 * first map a level string to a board id, then report a score through Unity's Social API or open
 * that board through the Google Play Games platform. ShowAllLeaderboards opens the general
 * leaderboard list. No instance of the component is needed.
 */
using UnityEngine;

public class LeaderboardBehaviour : MonoBehaviour {
    public static bool UploadScore(string level, int score)
    {
        // success changes only in the ReportScore callback or the catch; the method returns
        // whatever it holds once ReportScore has returned.
        bool success = false;
        try
        {
            // An unknown level yields an empty id, which is still passed to ReportScore.
            var table = ConvertLevelToLeaderBoard(level);
            Social.ReportScore(score, table, (bool result) =>
            {
                success = result;
            });
        }
        catch
        {
            success = false;
        }
        return success;
    }

    public static void ShowLeaderboard(string level)
    {
        var boardid = ConvertLevelToLeaderBoard(level);
        // Unlike UploadScore this call has no try/catch, so exceptions reach the caller.
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(boardid);
    }

    public static void ShowAllLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Maps the level strings "1" to "24" to their board id constants. The match is exact, so "01",
    /// " 1" or any other value returns string.Empty.
    /// </summary>
    private static string ConvertLevelToLeaderBoard(string level)
    {
        var boardid = string.Empty;
        switch(level)
        {
            case "1":
                boardid = "LEADERBOARD_ID_LEVEL_1";
                break;
            case "2":
                boardid = "LEADERBOARD_ID_LEVEL_2";
                break;
            case "3":
                boardid = "LEADERBOARD_ID_LEVEL_3";
                break;
            case "4":
                boardid = "LEADERBOARD_ID_LEVEL_4";
                break;
            case "5":
                boardid = "LEADERBOARD_ID_LEVEL_5";
                break;
            case "6":
                boardid = "LEADERBOARD_ID_LEVEL_6";
                break;
            case "7":
                boardid = "LEADERBOARD_ID_LEVEL_7";
                break;
            case "8":
                boardid = "LEADERBOARD_ID_LEVEL_8";
                break;
            case "9":
                boardid = "LEADERBOARD_ID_LEVEL_9";
                break;
            case "10":
                boardid = "LEADERBOARD_ID_LEVEL_10";
                break;
            case "11":
                boardid = "LEADERBOARD_ID_LEVEL_11";
                break;
            case "12":
                boardid = "LEADERBOARD_ID_LEVEL_12";
                break;
            case "13":
                boardid = "LEADERBOARD_ID_LEVEL_13";
                break;
            case "14":
                boardid = "LEADERBOARD_ID_LEVEL_14";
                break;
            case "15":
                boardid = "LEADERBOARD_ID_LEVEL_15";
                break;
            case "16":
                boardid = "LEADERBOARD_ID_LEVEL_16";
                break;
            case "17":
                boardid = "LEADERBOARD_ID_LEVEL_17";
                break;
            case "18":
                boardid = "LEADERBOARD_ID_LEVEL_18";
                break;
            case "19":
                boardid = "LEADERBOARD_ID_LEVEL_19";
                break;
            case "20":
                boardid = "LEADERBOARD_ID_LEVEL_20";
                break;
            case "21":
                boardid = "LEADERBOARD_ID_LEVEL_21";
                break;
            case "22":
                boardid = "LEADERBOARD_ID_LEVEL_22";
                break;
            case "23":
                boardid = "LEADERBOARD_ID_LEVEL_23";
                break;
            case "24":
                boardid = "LEADERBOARD_ID_LEVEL_24";
                break;
        }
        return boardid;
    }
}
