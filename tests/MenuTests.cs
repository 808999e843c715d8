/*
 * Drives the main menu through taps and the back key. What it asks of the platform, ad and browser
 * services is checked by counting the lines those services print, which Play captures into Said.
 * Count matches text exactly across everything printed since the test began. Loading a scene again
 * keeps both the captured text and the saved settings, which is how later checks in a test observe
 * a second visit.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void TheMenuStartsTheServicesAndGreetsANewPlayerOnce()
    {
        Load("Main Menu");
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        // The first menu load asks for sign-in once.
        Assert.Equal(1, Count("Play Games: sign-in prompted"));
        Assert.True(AdTracker.StartAppAdLoaded);
        // Because the constructor left no saved settings, the menu treats the player as new and
        // opens a greeting window.
        Assert.Contains(Engine.Gui, g => g.kind == "window" && g.text == "Hi!");

        TapGui("Yes");
        Assert.NotNull(GameObject.FindGameObjectWithTag("GeneralHelpPopup"));

        // On a second visit the sign-in count stays at one and no greeting is drawn. The extra
        // frame gives the menu's GUI a pass before absence is checked.
        Load("Main Menu");
        Engine.Frame();
        Assert.Equal(1, Count("Play Games: sign-in prompted"));
        Assert.DoesNotContain(Engine.Gui, g => g.text == "Hi!");
    }

    [Fact]
    public void TheMenuButtonsDoWhatTheySay()
    {
        Load("Main Menu");
        // Before SHARE is tapped, FACEBOOK opens nothing.
        Tap("FACEBOOK");
        Assert.Equal(0, Count("Opened URL"));
        Tap("SHARE");
        Tap("FACEBOOK");
        Tap("TWITTER");
        Tap("RATE");
        Assert.Contains("Opened URL: https://www.facebook.com/sharer/", Said);
        Assert.Contains("Opened URL: http://twitter.com/home?status=", Said);
        Assert.Contains("Opened URL: https://play.google.com/store/apps/", Said);
        // A second SHARE hides the share buttons again, RATE among them.
        Tap("SHARE");
        Assert.False(Find("RATE").GetComponent<SpriteRenderer>().enabled);

        // The count is taken relative to a baseline, so any ad shown earlier in this test does not
        // affect the check.
        var ads = Count("Ad: full-screen ad shown");
        Tap("MOREGAMES");
        Assert.Equal(ads + 1, Count("Ad: full-screen ad shown"));
        Tap("LEADERBOARDALL");
        // The all-leaderboards button prompts sign-in again, making two prompts in total.
        Assert.Equal(2, Count("Play Games: sign-in prompted"));
        Assert.Contains("Play Games: all leaderboards shown", Said);
        // QUIT only sets Engine.HasQuit, so the same scene still answers the PLAY tap that
        // follows.
        Tap("QUIT");
        Assert.True(Engine.HasQuit);

        Tap("PLAY");
        Assert.Equal("Level Picker", Engine.Scene);
        Load("Main Menu");
        // This button loads Stage 1 rather than showing a board.
        Tap("LEADERBAORD");
        Assert.Equal("Stage 1", Engine.Scene);
    }

    [Fact]
    public void TheMenuNeitherWinsNorLosesAndItsBackKeyOffersTheExitAd()
    {
        // Candy is set before the first frame. Even so, the menu must neither end a game nor save
        // an unlocked level.
        Load("Main Menu", () => Scene.Candy = 5);
        Engine.Frame();
        Assert.False(Scene.IsGameOver);
        Assert.False(PlayerPrefs.HasKey("unlockLevel"));

        // Back presses Escape and runs two frames, and the ad is shown before quitting. The menu
        // is not reloaded, so its load message appears once.
        Back();
        Assert.EndsWith("Ad: full-screen ad shown\nApplication quit\n", Said.Replace("\r", ""));
        Assert.Equal(1, Count("Scene loaded: Main Menu"));
    }

    [Fact]
    public void TheSoundSettingTogglesAndAStageStartsWithIt()
    {
        // A stage loaded before the menu has ever stored a sound setting starts silent.
        Load("Stage 2");
        Assert.Equal(0, AudioListener.volume);
        Load("Main Menu");
        Assert.Equal(100, PlayerPrefs.GetInt("Sound"));

        // The first tap turns sound off and the second turns it back on. Integer division turns 0
        // or 100 into a volume of 0 or 1.
        foreach (var (sound, sprite) in new[] { (0, "NoSound"), (100, "Sound") })
        {
            Load("Main Menu");
            Tap("Sound");
            Assert.Equal(sound, PlayerPrefs.GetInt("Sound"));
            Assert.Equal(sprite, Find("Sound").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(sound / 100, AudioListener.volume);
            Load("Stage 2");
            Assert.Equal(sound / 100, AudioListener.volume);
        }
    }

    [Fact]
    public void EachHelpButtonOpensOnePopupThatFreezesTimeUntilItsButton()
    {
        PlayerPrefs.SetInt("New", 1);
        Load("Main Menu");
        foreach (var (help, tag, title) in new[] { ("GeneralHelp", "GeneralHelpPopup", ""), ("CandyBomb", "CandyBombPopup", "Candy Bombs!") })
        {
            // Tapping the same help button twice still leaves only one popup.
            Tap(help + " help");
            Tap(help + " help");
            Assert.Single(Engine.Objects, o => o.tag == tag);
            Assert.Contains(Engine.Gui, g => g.kind == "window" && g.text == title);
            // Time stays frozen while the popup is open, and "Got it!" both removes the popup and
            // restores time.
            Assert.Equal(0, Time.timeScale);
            TapGui("Got it!");
            Assert.Null(GameObject.FindGameObjectWithTag(tag));
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void TheBonusCandyCountIsDrawnAsDigits()
    {
        PlayerPrefs.SetInt("BonusCandy", 305);
        Load("Main Menu");
        // Each digit object's name is one character plus "(Clone)", eight characters in all. The
        // objects are taken in creation order, so the first characters spell the number.
        var digits = Engine.Objects.Where(o => o.name.Length == 8 && o.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal("305", string.Concat(digits.Select(d => d.name[0])));
        Assert.Equal(0.6f, digits[1].transform.position.x - digits[0].transform.position.x, 3);
    }
}
