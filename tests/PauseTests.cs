/*
 * Covers pausing and the back key in a stage. The Pause button freezes time and audio and swaps
 * its own sprite. An open back popup keeps the game frozen whatever Pause does. The back key
 * closes a tip first, and leaves a finished stage straight for the menu.
 */
using UnityEngine;
using Xunit;

public class PauseTests : Play
{
    /// <summary>
    /// Read fresh on each use, because Find returns the latest matching object.
    /// </summary>
    static string PauseSprite => Find("Pause").GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void ThePauseButtonPausesAndResumesButNotUnderTheBackPopup()
    {
        Start(2);
        Tap("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal("Unpause", PauseSprite);
        Tap("Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal("Pause", PauseSprite);

        // With the game paused, the back key opens its popup, and a further Pause tap while the
        // popup is open leaves time at 0.
        Tap("Pause");
        Back();
        Assert.NotNull(Find("Back popup"));
        Tap("Pause");
        Assert.Equal(0, Time.timeScale);
        Tap("CLOSEPOPUP");
        Assert.Null(Find("Back popup"));
        Assert.Equal(1, Time.timeScale);

        // The first Back reopens the popup and the second leaves for the menu.
        Back();
        Back();
        Assert.Equal("Main Menu", Engine.Scene);
    }

    [Fact]
    public void TheBackKeyClosesATipFirstAndLeavesAFinishedStage()
    {
        Load("Stage 1");
        // Stage 1 opens with a tip, and Back only closes it without opening a popup.
        Back();
        Assert.Null(Find("Tip"));
        Assert.Null(Find("Back popup"));
        Assert.Equal(0, Scene.popupCount);

        // Back on a won stage skips the popup and goes straight to the menu.
        Win(5);
        Back();
        Assert.Equal("Main Menu", Engine.Scene);
    }
}
