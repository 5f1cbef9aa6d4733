/*
 * Checks the game by driving Program.play and Engine.frame and asserting on the printed state or
 * on the objects. Engine, Input and SceneManager keep static state shared between tests, so
 * parallel runs are off and every test begins with a load. Helpers find the spawner, instantiate
 * its block prefab at a chosen place and tilt, and step single frames to inspect each new object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    // Each test starts on level 0, loaded as on a restart.
    public GameTests() {
        // scenes is static and outlives each test instance, so the builder is added only once.
        if (SceneManager.scenes.Count == 0) SceneManager.scenes.Add(Program.buildLevel);
        SceneManager.LoadScene(0);
        Engine.frame(0);
    }

    static FallingBlockSpawner spawner => Object.FindObjectOfType<FallingBlockSpawner>();

    static GameObject drop(float x, float y, float tilt) =>
        Object.Instantiate(spawner.fallingBlockPrefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, tilt));

    [Fact]
    public void startBuildsTheLevelAndPlaysFrames() =>
        Assert.Equal("time 0.02  player (0.00, -4.00, 0.00)  blocks 1  game over hidden ", Program.play("0 0 1"));

    [Fact]
    public void playerMovesNoFasterDiagonally() => Assert.Contains("(0.71, -3.29, 0.00)", Program.play("1 1 6"));

    [Fact]
    public void playerStaysInsideTopAndBottom() {
        // With the spawner gone no blocks fall, so the player survives the long plays.
        Engine.objects.Remove(spawner.gameObject);
        Assert.Contains("(0.00, 4.49, 0.00)", Program.play("0 1 60"));
        Assert.Contains("(0.00, -4.49, 0.00)", Program.play("0 -1 120"));
    }

    [Fact]
    public void playerWrapsAcrossTheSides() {
        Assert.Contains("(-9.39, -4.00, 0.00)", Program.play("1 0 57"));
        Assert.Contains("(9.39, -4.00, 0.00)", Program.play("-1 0 1"));
    }

    [Fact]
    public void difficultyRampsOverSixtySeconds() {
        Program.play("0 0 1800");
        // 1800 frames are 30 s, half of sixty. After 90 s in all, the percent stays at 1.
        Assert.Equal(0.5f, Difficulty.GetDifficultyPercent(), 2);
        Program.play("0 0 3600");
        Assert.Equal(1f, Difficulty.GetDifficultyPercent());
    }

    // Plays frames one by one, checks each block where it spawned, and counts them.
    static int spawns(int frames) {
        int count = 0;
        for (; frames > 0; frames--) {
            var before = Engine.objects.ToList();
            Program.play("0 0 1");
            foreach (var block in Engine.objects.Except(before)) {
                var t = block.transform;
                // drift is the sine of the tilt, because down turned by θ degrees has x = sin θ.
                float drift = (t.rotation * Vector3.down).x, third = spawner.screenWidth / 3;
                Assert.Equal(5f, t.position.y - t.localScale.y, 4);
                Assert.InRange(drift, t.position.x < -third ? 0 : -0.26f, t.position.x > third ? 0 : 0.26f);
                Assert.Same(spawner.transform, t.parent);
                count++;
            }
        }
        return count;
    }

    [Fact]
    public void blocksSpawnAboveTheTopTiltedTowardTheCentre() {
        Assert.Equal(1, spawns(30));
        Program.play("0 0 3600");
        Assert.InRange(spawns(300), 40, 50);
    }

    [Fact]
    public void blocksFallAtTheirSpawnSpeedUntilBelowTheBottom() {
        Program.play("0 0 1800");
        var block = drop(0, 0, 10);
        // Six frames are 0.1 s, so the expected steps are 0.7·sin 10° ≈ 0.12 across and 0.7·cos
        // 10° ≈ 0.69 down.
        Program.play("0 0 6");
        // At 30 s it falls 7 a second, so 0.7 along its tilt in 0.1 s.
        Assert.Equal(0.12f, block.transform.position.x, 2);
        Assert.Equal(-0.69f, block.transform.position.y, 2);
        float lowest = 0;
        for (; lowest >= -7 && Engine.objects.Contains(block); Program.play("0 0 1")) lowest = block.transform.position.y;
        Assert.InRange(lowest, -7f, -6.8f);
    }

    [Fact]
    public void aBlockOnThePlayerKillsIt() {
        drop(0, -4, 0);
        Assert.Contains("player gone", Program.play("0 0 1"));
    }

    [Fact]
    public void gameOverShowsTheWholeSecondsSurvived() {
        Program.play("0 0 90");
        drop(0, -4, 0);
        Assert.EndsWith("game over shown 2", Program.play("0 0 1"));
    }

    [Fact]
    public void spaceRestartsOnlyAfterGameOver() {
        Assert.StartsWith("time 0.50", Program.play("0 0 30 space"));
        drop(0, -4, 0);
        Program.play("0 0 1");
        // Space after game over restarts. The load runs at the end of that frame, so time reads
        // 0.00 and the new level has no blocks yet.
        Assert.Equal("time 0.00  player (0.00, -4.00, 0.00)  blocks 0  game over hidden ", Program.play("0 0 1 space"));
    }
}
