// Stand-in for the StartApp ad network's SDK: no network; every load succeeds, and a shown ad is
// only printed.
using UnityEngine;

namespace StartApp
{
    public interface IAdListener
    {
        void onAdReceived();
        void onAdFailed();
    }

    public static class StartAppWrapper
    {
        public static void loadAd(IAdListener listener) => listener.onAdReceived();

        public static void showAd() => Debug.Log("Ad: full-screen ad shown");

        public static void showAdAndExit()
        {
            showAd();
            Application.Quit();
        }
    }
}
