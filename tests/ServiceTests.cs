/*
 * Exercises the ad and leaderboard wrappers directly, with no scene loaded, and reads the results
 * from the printed lines Play captures. The Play constructor resets AdTracker's private shown flag
 * and timer, so the first ad request in each test counts as the first one ever.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
    [Fact]
    public void AnAdLoadedThroughStartAppEventIsShownFullScreen()
    {
        // Showing only prints once an ad has been loaded, so Load has to come first.
        StartAppAdShower.Load();
        StartAppAdShower.ShowFullScreenAd();
        Assert.Equal(1, Count("Ad: full-screen ad shown"));
    }

    [Fact]
    public void AScoreUploadReachesTheLevelsBoard()
    {
        PlayServicesWrapper.PlayServicesInit();
        // The level passed as text becomes the suffix of the leaderboard id.
        LeaderboardBehaviour.UploadScore("3", 1200);
        Assert.Contains("Play Games: score 1200 reported to LEADERBOARD_ID_LEVEL_3", Said);
    }
}

public class AdTests : Play
{
    [Fact]
    public void AdTrackerAllowsTheFirstAdThenOnePerWaitPeriod()
    {
        // The first request is allowed, and an immediate second one falls inside the wait period.
        Assert.True(AdTracker.isTimeToShowAd());
        Assert.False(AdTracker.isTimeToShowAd());
        // WaitPeriod is private and static, so it is set through reflection. The finally block
        // puts it back to 120 because static state outlives this test.
        var wait = typeof(AdTracker).GetField("WaitPeriod", BindingFlags.NonPublic | BindingFlags.Static);
        wait.SetValue(null, 0);
        try
        {
            Assert.True(AdTracker.isTimeToShowAd());
        }
        finally
        {
            wait.SetValue(null, 120);
        }
    }

    [Fact]
    public void AnAdShowsOnlyWhenLoadedAndTheExitAdQuitsWithoutOne()
    {
        // Showing with nothing loaded prints no ad but leaves the loaded flag set afterward.
        StartAppAdShower.ShowFullScreenAd();
        Assert.Equal(0, Count("Ad: full-screen ad shown"));
        Assert.True(AdTracker.StartAppAdLoaded);

        // With no ad loaded, the exit ad still quits the application.
        AdTracker.StartAppAdLoaded = false;
        StartAppAdShower.ShowExitAd();
        Assert.True(Engine.HasQuit);
        Assert.Equal(0, Count("Ad: full-screen ad shown"));
    }
}
