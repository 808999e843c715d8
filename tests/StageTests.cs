/*
 * Plays stages through the Play helpers and checks the counts, score, texts, saved PlayerPrefs
 * values and end panel that result. Each test changes SceneLogic values in the callback given to
 * Load or Start, then steps frames with Until and Engine.Frame. DigitsAt reads the number drawn at
 * an end-panel placeholder from the cloned digit objects on that placeholder's row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : Play
{
    static Spawner Spawner => Find("Spawner").GetComponent<Spawner>();

    /// <summary>
    /// Digit clones have 8-character names, one digit plus "(Clone)". Those at the placeholder's y,
    /// ordered by x, spell the value: clones "1", "1", "0", "0" give "1100", and no clones give "".
    /// </summary>
    static string DigitsAt(string placeholder)
    {
        var y = GameObject.FindGameObjectWithTag(placeholder).transform.position.y;
        return string.Concat(Engine.Objects.Where(o => o.name.Length == 8 && o.name.EndsWith("(Clone)") && o.transform.position.y == y)
            .OrderBy(o => o.transform.position.x).Select(o => o.name[0]));
    }

    [Fact]
    public void AfterTheCountdownACannonShotKillsACreepAndAFallenCreepEatsCandy()
    {
        Load("Stage 2", () =>
        {
            // StartTime 1 makes the countdown start at "1" before "GO!".
            Scene.StartTime = 1;
            Scene.EnemySpawnInterval = 1.2f;
        });
        Assert.Equal("1", Find("Countdown").GetComponent<GUIText>().text);
        Assert.DoesNotContain(Texts, t => t.StartsWith("Candy"));

        Assert.True(Until(() => Find("Countdown").GetComponent<GUIText>().text == "GO!" && Find("Creep") != null));
        var creep = Find("Creep");
        Assert.Contains("Candy: 10", Texts);
        Assert.Contains("Creeps: 3", Texts);
        Assert.Contains("Score: 0", Texts);

        // One shot costs one candy, 10 to 9. The kill scores 200, shown as sniped and airborne,
        // which equals NormalPoints 100 plus SnipePoints 50 plus AirPoints 50 from Scenes.Stage.
        Fire();
        Assert.Equal(9, Scene.CandyCount);
        Assert.True(Until(() => Scene.EnemyCount == 2));
        Engine.Frame();
        Assert.True(creep == null);
        Assert.Equal(200, Scene.Score);
        Assert.Equal("+200\n(Sniped,  Airborne)", Find("Score popup").GetComponent<GUIText>().text);
        Assert.Contains("Creeps: 2", Texts);
        Assert.Contains("Score: 200", Texts);

        Assert.True(Until(() => Find("Creep") != null));
        // Pushing the creep straight down makes it fall; the fallen creep takes 3 candy, 9 to 6,
        // without lowering the enemy count.
        Find("Creep").rigidbody2D.velocity = new Vector2(0, -100);
        Assert.True(Until(() => Scene.CandyCount == 6));
        Assert.Equal(2, Scene.EnemyCount);
    }

    [Fact]
    public void TheLastCreepWinsAndTheNextLevelPanelLoadsTheNextStage()
    {
        Load("Main Menu");
        // Enemies 1 lets the first kill end the stage, and maxTime 1 makes the next-level panel
        // count down from one second.
        Start(3, () =>
        {
            Scene.Enemies = 1;
            Scene.NextLevelPanel.GetComponentsInChildren<NextLevelDisplayer>()[0].maxTime = 1;
        });
        Assert.True(Until(() => Find("Creep") != null));
        Fire();
        Assert.True(Until(() => Scene.IsGameOver));
        Engine.Frame();

        Assert.Equal("win", Scene.GameOverState);
        // The win score is 200 for the kill plus 100 for each of the nine candies left. It is
        // saved as HIGHSCORE3 and reported to level 3's leaderboard.
        Assert.Equal(200 + 9 * 100, Scene.Score);
        Assert.Equal(1100, PlayerPrefs.GetInt("HIGHSCORE3"));
        Assert.Equal("3", PlayerPrefs.GetString("unlockLevel"));
        Assert.Contains("Play Games: score 1100 reported to LEADERBOARD_ID_LEVEL_3", Said);
        Assert.Null(GameObject.FindGameObjectWithTag("LoseHeading"));
        Assert.Equal("1100", DigitsAt("PanelScorePlaceholder"));
        Assert.Equal("1100", DigitsAt("PanelHighscorePlaceholder"));
        Assert.Equal("1", DigitsAt("PanelCreepsPlaceholder"));
        Assert.Equal("0", DigitsAt("PanelBombPlaceholder"));

        Assert.Contains("Next level in: 1s", Texts);
        Assert.True(Until(() => Engine.Scene == "Stage 4"));
    }

    [Fact]
    public void RunningOutOfCandyLosesOnceNoCandyIsInFlight()
    {
        // With one candy and a 0.2-second expiry, firing leaves zero candy, but the game goes on
        // until the fired candy is no longer in flight.
        Start(5, () =>
        {
            Scene.Candy = 1;
            Scene.AmmoExpirationTime = 0.2f;
        });
        Assert.True(Until(() => Find("Creep") != null));
        Fire();
        Assert.True(Until(() => Scene.EnemyCount == 3));
        Assert.Equal(0, Scene.CandyCount);
        Assert.False(Scene.IsGameOver);

        Assert.True(Until(() => Scene.IsGameOver));
        Engine.Frame();
        Assert.Equal("lose", Scene.GameOverState);
        Assert.NotNull(GameObject.FindGameObjectWithTag("LoseHeading"));
        Assert.Null(GameObject.FindGameObjectWithTag("WinHeading"));
        Assert.Null(GameObject.FindGameObjectWithTag("PanelScore"));
        Assert.Null(GameObject.FindGameObjectWithTag("EndPanelNext"));
        // On a loss the score placeholder shows no digits, while the high score shows "0".
        Assert.Equal("", DigitsAt("PanelScorePlaceholder"));
        Assert.Equal("0", DigitsAt("PanelHighscorePlaceholder"));
    }

    [Fact]
    public void NegativeCandyLosesAtOnce()
    {
        // Starting from 2 candy, a fallen creep's 3 leaves -1, and the game is lost at once.
        Start(5, () => Scene.Candy = 2);
        Assert.True(Until(() => Find("Creep") != null));
        Find("Creep").rigidbody2D.velocity = new Vector2(0, -100);
        Assert.True(Until(() => Scene.IsGameOver));
        Assert.Equal(-1, Scene.CandyCount);
        Assert.Equal("lose", Scene.GameOverState);
    }

    /// <summary>
    /// Only stages 1 to 24 are registered, and at level 24 both CONTINUE and NEXT load the main
    /// menu.
    /// </summary>
    [Theory]
    [InlineData(5, "REPLAY", "Stage 5")]
    [InlineData(5, "NEXT", "Stage 6")]
    [InlineData(5, "CONTINUE", "Stage 6")]
    [InlineData(24, "CONTINUE", "Main Menu")]
    [InlineData(24, "NEXT", "Main Menu")]
    [InlineData(5, "QUIT TO MAIN", "Main Menu")]
    [InlineData(5, "MAIN MENU", "Main Menu")]
    public void AnEndPanelButtonLoadsItsScene(int level, string button, string scene)
    {
        Win(level);
        Tap(button);
        Assert.Equal(scene, Engine.Scene);
    }

    [Fact]
    public void TheWinPanelShowsTheLevelsBoardAndItsNextLevelPanelCloses()
    {
        Load("Main Menu");
        Win(5);
        Tap("SHOWLEADERBOARD");
        Assert.Equal(2, Count("Play Games: sign-in prompted"));
        Assert.Contains("Play Games: leaderboard LEADERBOARD_ID_LEVEL_5 shown", Said);

        // Closing the next-level panel removes it and its countdown text, and leaves the time
        // scale at 1.
        Tap("CLOSENEXT");
        Assert.Null(Find("Next level panel"));
        Assert.DoesNotContain(Texts, t => t.StartsWith("Next level"));
        Assert.Equal(1, Time.timeScale);

        // Winning the last level shows no next-level panel.
        Win(24);
        Assert.Null(Find("Next level panel"));
    }

    [Fact]
    public void TheReplayButtonRestartsAStageInPlay()
    {
        // REPLAY during play reloads the same stage, so its load is logged twice.
        Start(5);
        Tap("REPLAY");
        Assert.Equal(2, Count("Scene loaded: Stage 5"));
    }
}
