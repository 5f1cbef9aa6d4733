/*
 * Moves a block straight down at a speed set once at spawn by the current difficulty, and removes
 * it once it has left the screen.
 */
using UnityEngine;

public class FallingBlock : MonoBehaviour {

    public Vector2 speedMinMax;
    public float fallingSpeed;
    public float screenHeight;

    void Start () {
        screenHeight = Camera.main.orthographicSize;
        fallingSpeed = Mathf.Lerp (speedMinMax.x, speedMinMax.y, Difficulty.GetDifficultyPercent());
    }

    void Update () {
        moveBlock ();
        destroyBlock ();
    }

    void moveBlock() {
        transform.Translate(fallingSpeed * Vector3.down * Time.deltaTime);
    }

    void destroyBlock() {
        // orthographicSize is half the view height, so this is two units below the bottom edge.
        if (transform.position.y < -screenHeight-2) {
            Destroy (gameObject);
        }
    }

}
