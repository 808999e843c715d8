/*
 * Static state and calls for Google Play Games sign-in. PlayServicesInit activates the platform
 * once, guarded by Initiated. AutoAuthenticate tries a sign-in only on its first call, and
 * PromptAuthenticate tries whenever the user is not signed in; both store the outcome in
 * PlayServicesEnabled.
 */
using UnityEngine;

public class PlayServicesWrapper : MonoBehaviour
{
    public static bool PlayServicesPromptAuthentication = true;
    public static bool PlayServicesEnabled = false;
    public static bool Initiated = false;

    public static void PlayServicesInit()
    {
        if (!Initiated)
        {
            // Activate the Google Play Games platform
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            // Activate makes Play Games the provider behind Unity's Social API, which the sign-in
            // and leaderboard calls use.
            GooglePlayGames.PlayGamesPlatform.Activate();
            Initiated = true;
        }
    }

    public static void AutoAuthenticate()
    {
        if (!Social.localUser.authenticated && PlayServicesPromptAuthentication)
        {
            Social.localUser.Authenticate((bool result) =>
            {
                if (result)
                {
                    PlayServicesEnabled = true;
                }
                else
                {
                    PlayServicesEnabled = false;
                }
            });
        }
        // Cleared even when no sign-in was attempted, so later AutoAuthenticate calls never
        // prompt.
        PlayServicesPromptAuthentication = false;
    }

    public static void PromptAuthenticate()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool result) =>
            {
                if (result)
                {
                    PlayServicesEnabled = true;
                }
                else
                {
                    PlayServicesEnabled = false;
                }
            });
        }
    }
}
