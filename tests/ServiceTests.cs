using Xunit;

public class ServiceTests : Play
{
    [Fact]
    public void AnAdLoadedThroughStartAppEventIsShownFullScreen()
    {
        StartAppAdShower.Load();
        StartAppAdShower.ShowFullScreenAd();
        Assert.Equal(1, Count("Ad: full-screen ad shown"));
    }

    [Fact]
    public void AScoreUploadReachesTheLevelsBoard()
    {
        PlayServicesWrapper.PlayServicesInit();
        LeaderboardBehaviour.UploadScore("3", 1200);
        Assert.Contains("Play Games: score 1200 reported to LEADERBOARD_ID_LEVEL_3", Said);
    }
}
