/*
 * Checks the candy bomb. A player with no saved progress holds one bomb, and dragging it upward
 * bursts candies and spends it. Kills counted toward bombs award a new one on every twenty-fifth.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BombTests : Play
{
    [Fact]
    public void ANewPlayersCandyBombBurstsFourCandiesDownwardAndIsUsedUp()
    {
        // Spawning is switched off in the tune step, before the stage's first frame, so no creeps
        // appear while the one-second countdown runs.
        Start(2, () => Find("Spawner").GetComponent<Spawner>().SpawnChance = 0);
        // The Play constructor clears all saved settings, so this single bomb is what a player
        // with nothing saved starts with.
        Assert.Equal(1, PlayerPrefs.GetInt("CandyBombs"));
        // The reference is kept from before the drag because Unity's overloaded == makes a
        // destroyed object compare equal to null, which the later check relies on.
        var bomb = Find("Candy bomb");
        Drag(At("Candy bomb"), At("Candy bomb") + new Vector3(0, 300));

        var candies = Engine.Objects.Where(o => o.tag == "Ammo").ToArray();
        // Four horizontal speeds, mirrored about zero.
        Assert.Equal(new[] { -40f, -20, 20, 40 }, candies.Select(c => c.rigidbody2D.velocity.x));
        Assert.All(candies, c => Assert.True(c.rigidbody2D.velocity.y < 0));
        Assert.All(candies, c => Assert.Equal(0.33f, c.transform.position.y, 1));
        Assert.True(bomb == null);
        Assert.Equal(0, PlayerPrefs.GetInt("CandyBombs"));
        Assert.Equal(10, Scene.CandyCount);

        // The restarted stage reads the now-zero saved count and shows no bomb.
        Start(2);
        Assert.Null(Find("Candy bomb"));
    }

    [Fact]
    public void EveryTwentyFifthKillEarnsACandyBomb()
    {
        PlayerPrefs.SetInt("CandyBombs", 0);
        Load("Stage 2");
        // Twenty-four kills are one short, so the count stays saved without converting.
        for (int i = 0; i < 24; i++) Scene.AddCandyBombKill();
        Assert.Equal(0, PlayerPrefs.GetInt("CandyBombs"));
        Assert.Equal(24, PlayerPrefs.GetInt("CandyBombKills"));

        // The twenty-fifth kill trades the saved kill count for a bomb, resetting the kills to 0,
        // while the scene keeps running totals of what was earned.
        Scene.AddCandyBombKill();
        Assert.Equal(1, PlayerPrefs.GetInt("CandyBombs"));
        Assert.Equal(0, PlayerPrefs.GetInt("CandyBombKills"));
        Assert.Equal(1, Scene.CandyBombsEarned);
        Assert.Equal(25, Scene.CandyBombKillsEarned);
    }
}
