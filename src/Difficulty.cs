/*
 * Gives a shared difficulty that rises from 0 at level load to 1 after 60 seconds.
 */
using UnityEngine;

public static class Difficulty {
    static float secondsToMaxDifficulty = 60;

    public static float GetDifficultyPercent() {
        return Mathf.Clamp01 (Time.timeSinceLevelLoad / secondsToMaxDifficulty);
    }
}
