/// <summary>
/// Hears whether the ad network loaded an ad, so StartAppAdShower shows one only when it is ready.
/// </summary>
public class StartAppEvent : StartApp.IAdListener
{
    public void onAdReceived()
    {
        AdTracker.StartAppAdLoaded = true;
    }

    public void onAdFailed()
    {
        AdTracker.StartAppAdLoaded = false;
    }
}
