/*
 * Static helpers around the StartApp ad SDK that use AdTracker.StartAppAdLoaded to decide whether
 * to show an ad or request one. Every SDK call is wrapped, so ad failures never reach the caller.
 */
using UnityEngine;


public class StartAppAdShower : MonoBehaviour
{

    public static void Load()
    {
        try
        {
            if (!AdTracker.StartAppAdLoaded)
            {
                StartApp.StartAppWrapper.loadAd(new StartAppEvent());
            }
        }
        catch { }
    }

    public static void ShowFullScreenAd()
    {
        try
        {
            // After an ad is shown, the flag is cleared and a new ad is requested, so the next
            // call shows nothing until the flag is set again.
            if (AdTracker.StartAppAdLoaded)
            {
                StartApp.StartAppWrapper.showAd();
                AdTracker.StartAppAdLoaded = false;
                StartApp.StartAppWrapper.loadAd(new StartAppEvent());
            }
            else
            {
                StartApp.StartAppWrapper.loadAd(new StartAppEvent());
            }
        }
        catch { }
    }

    public static void ShowExitAd()
    {
        try
        {
            // If no ad is loaded, or the SDK call throws, the app quits directly.
            if (AdTracker.StartAppAdLoaded)
            {
                StartApp.StartAppWrapper.showAdAndExit();
            }
            else
            {
                Application.Quit();
            }
        }
        catch 
        {
            Application.Quit();
        }
    }
}
