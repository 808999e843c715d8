/*
 * Checks the level picker through the Play helpers: each test sets saved progress in PlayerPrefs,
 * loads scenes, taps objects by name, and reads back each bubble's label and the digit objects it
 * drew. Labels lists the SceneNavigation texts of the six bubbles under the LevelManager, in
 * order. Shown joins a bubble's digit names with spaces, so level 11 reads "1 1" and a locked
 * bubble reads "Lock".
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PickerTests : Play
{
    static string[] Labels => Find("LevelManager").GetComponentsInChildren<SceneNavigation>().Select(n => n.ButtonText).ToArray();

    static string Shown(int bubble) =>
        string.Join(" ", Find("Bubble " + bubble).GetComponent<LevelBubbleText>().InstantiatedNumbers.Select(o => o.name.Replace("(Clone)", "")));

    [Fact]
    public void ThePickerPagesThroughUnlockedAndLockedLevels()
    {
        PlayerPrefs.SetString("unlockLevel", "10");
        Load("Level Picker");
        Assert.DoesNotContain("Error", Said);
        Assert.Equal(Enumerable.Range(1, 6).Select(i => "LEVEL " + i), Labels);
        Assert.Equal("6", Shown(6));

        // With unlockLevel "10", page two labels levels 7 to 11 and leaves the sixth bubble, level
        // 12, with an empty label and the lock.
        Tap("RIGHT");
        Assert.Equal(new[] { "LEVEL 7", "LEVEL 8", "LEVEL 9", "LEVEL 10", "LEVEL 11", "" }, Labels);
        Assert.Equal("1 1", Shown(5));
        Assert.Equal("Lock", Shown(6));

        Tap("LEFT");
        Assert.Equal("LEVEL 1", Labels[0]);
        Tap("Bubble 4");
        Assert.Equal("Stage 4", Engine.Scene);

        Load("Level Picker");
        Back();
        Assert.Equal("Main Menu", Engine.Scene);
    }

    [Fact]
    public void ALockedLevelStaysLockedAfterPagingBack()
    {
        // With no progress set, only level 1 is labelled, and tapping a locked bubble leaves the
        // picker loaded.
        Load("Level Picker");
        Tap("RIGHT");
        Tap("LEFT");
        Assert.Equal(new[] { "LEVEL 1", "", "", "", "", "" }, Labels);
        Assert.Equal("Lock", Shown(2));
        Tap("Bubble 2");
        Assert.Equal("Level Picker", Engine.Scene);
    }

    [Fact]
    public void AWonLevelAndTheGreetingLastToTheNextRun()
    {
        // A random temporary file keeps this test's saved values apart from other tests; the
        // finally block deletes it and clears both static fields so later tests start without it.
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        try
        {
            Load("Main Menu");
            Win(1);
            PlayerPrefs.kept = null; // a new run has only the file
            Load("Main Menu");
            Engine.Frame();
            Assert.DoesNotContain(Engine.Gui, g => g.text == "Hi!");
            Load("Level Picker");
            Assert.Equal("2", Shown(2));
        }
        finally
        {
            File.Delete(PlayerPrefs.file);
            PlayerPrefs.file = null;
            PlayerPrefs.kept = null;
        }
    }
}
