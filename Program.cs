// The start, doing the engine's part: it builds level 0 and plays frames from typed lines.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {
    static void Main() {
        // Registering buildLevel as scene 0 lets SceneManager.LoadScene(0) rebuild the level
        // through the same method. The direct call is still needed because Engine.frame only runs
        // a builder once a load is pending.
        SceneManager.scenes.Add(buildLevel);
        buildLevel();
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(play(line));
    }

    public static void buildLevel() {
        var camera = new GameObject().AddComponent<Camera>();
        camera.orthographicSize = 5;
        camera.aspect = 16f / 9;
        var player = new GameObject();
        player.AddComponent<PlayerControl>();
        player.AddComponent<Collider2D>();
        player.transform.position = new Vector3(0, -4, 0);
        var block = new GameObject { tag = "FallingBlock" };
        block.AddComponent<FallingBlock>().speedMinMax = new Vector2(4, 10);
        block.AddComponent<Collider2D>();
        // Every new GameObject joins Engine.objects, so taking the block out leaves it as a
        // template only: it gets no frames or collisions and is not counted, but Instantiate can
        // still copy it.
        Engine.objects.Remove(block);
        new GameObject().AddComponent<FallingBlockSpawner>().fallingBlockPrefab = block;
        var gameOver = new GameObject().AddComponent<GameOver>();
        gameOver.gameOverScreen = new GameObject();
        gameOver.gameOverScreen.SetActive(false);
        gameOver.secondsSurvivedUI = gameOver.gameOverScreen.AddComponent<Text>();
    }

    // Plays one typed line, with Space on its first frame, and tells the state.
    public static string play(string line) {
        // The words are the horizontal axis, the vertical axis, a frame count and an optional
        // "space". For example, "1 1 6" plays six frames with both axes at 1. A missing or
        // non-numeric word throws.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.axes["Horizontal"] = float.Parse(words[0]);
        Input.axes["Vertical"] = float.Parse(words[1]);
        // Engine.frame clears keysDown after each frame, so Space is down for the first frame
        // only.
        if (words.Length > 3 && words[3] == "space") Input.keysDown.Add(KeyCode.Space);
        for (int frame = int.Parse(words[2]); frame > 0; frame--) Engine.frame(1f / 60);
        var player = Object.FindObjectOfType<PlayerControl>();
        var gameOver = Object.FindObjectOfType<GameOver>();
        return $"time {Time.timeSinceLevelLoad:0.00}  player {(player?.transform.position.ToString() ?? "gone")}  blocks {Engine.objects.Count(o => o.tag == "FallingBlock")}  game over {(gameOver.gameOverScreen.activeSelf ? "shown" : "hidden")} {gameOver.secondsSurvivedUI.text}";
    }
}
