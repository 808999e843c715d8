/*
 * Scores kills with spawning off, so only creeps the test places are hit. Creep copies the
 * spawner's first enemy prefab at x 0 and the given height. The stage counts ten creeps, and
 * EnemyCount falls by one per kill, which the tests wait on.
 */
using UnityEngine;
using Xunit;

public class ScoringTests : Play
{
    static void Creep(float y) =>
        Object.Instantiate(Find("Spawner").GetComponent<Spawner>().enemies[0], new Vector3(0, y), Quaternion.identity);

    static void StartWithoutSpawns() => Start(2, () =>
    {
        Scene.Enemies = 10;
        Find("Spawner").GetComponent<Spawner>().SpawnChance = 0;
    });

    [Fact]
    public void OnePieceThroughFiveCreepsScoresEveryBonusAndNamesTheHighestKill()
    {
        StartWithoutSpawns();
        // Creeps stand at heights 0, 1.5, 3, 4.5 and 6.
        for (int i = 0; i < 5; i++) Creep(1.5f * i);
        Fire();
        Assert.True(Until(() => Scene.EnemyCount == 5));
        // Each kill: normal, snipe and airborne; then double, triple and two combos.
        Assert.Equal(5 * 200 + 100 + 200 + 2 * 300, Scene.Score);
        Assert.Equal("+1900\n(Combo kill, Sniped,  Airborne)", Find("Score popup").GetComponent<GUIText>().text);
    }

    [Fact]
    public void APieceThatHitSomethingOnACreepThatLandedScoresOnlyTheNormalPoints()
    {
        StartWithoutSpawns();
        // The obstacle is moved to the origin so the piece hits it before reaching the creep at
        // 1.3.
        Find("Spinning obstacle").transform.position = new Vector3(0, 0);
        Creep(1.3f);
        Fire();
        Assert.True(Until(() => Scene.EnemyCount == 9));
        Assert.Equal(100, Scene.Score);
        Assert.Equal("+100\n", Find("Score popup").GetComponent<GUIText>().text);
    }
}
