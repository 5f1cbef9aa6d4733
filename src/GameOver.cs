/*
 * Listens for the player's death. On death it shows the game-over screen with the whole seconds
 * survived, after which Space reloads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

    public GameObject gameOverScreen;
    public Text secondsSurvivedUI;

    bool gameOver;

    void Start() {
        // A PlayerControl must exist in the scene at Start; otherwise this dereferences null.
        FindObjectOfType<PlayerControl>().OnPlayerDeath += OnGameOver;
    }

    void Update() {
        if (gameOver) {
            if (Input.GetKeyDown (KeyCode.Space)) {
                SceneManager.LoadScene(0);
            }
        }
    }

    void OnGameOver() {
        gameOverScreen.SetActive(true);
        secondsSurvivedUI.text = Mathf.RoundToInt(Time.timeSinceLevelLoad).ToString();
        gameOver = true;
    }

}
