/*
 * Spawns falling blocks above the view at a random x, with random size and tilt, and parents them
 * to this object. The wait between spawns shrinks as difficulty rises.
 */
using UnityEngine;

public class FallingBlockSpawner : MonoBehaviour {
    
    public GameObject fallingBlockPrefab;
    public Vector2 secondsBetweenSpawnMinMax = new Vector2(0.1f, 1);
	public float screenWidth;
	public float screenHeight;

    float nextSpawnTime;

    void Start () {
		GetScreenSize ();
	}

	void GetScreenSize() {
		screenWidth = Camera.main.aspect * Camera.main.orthographicSize;
		screenHeight = Camera.main.orthographicSize;
	}

    void Update () {
        SpawnFallingBlock();
    }

    void SpawnFallingBlock() {
        if (Time.time > nextSpawnTime) {
            // The arguments are swapped so the wait goes from y down to x. With the defaults at
            // difficulty 0.5, Lerp(1, 0.1, 0.5) gives 0.55 seconds.
            float secondsBetweenSpawn = Mathf.Lerp (secondsBetweenSpawnMinMax.y, secondsBetweenSpawnMinMax.x, Difficulty.GetDifficultyPercent() );
            nextSpawnTime = Time.time + secondsBetweenSpawn;

            Vector3 randomScale = new Vector3(Random.Range (0.1f, 2f), Random.Range(0.1f, 2f), 0);
            // Lifting the spawn point by the block's height keeps the new block just out of view.
            Vector3 randomSpawn = new Vector3(Random.Range(-screenWidth, screenWidth), screenHeight + randomScale.y, 0);

			GameObject fallingBlock = Instantiate(fallingBlockPrefab, randomSpawn, Quaternion.Euler(0, 0, 0));

			// FallingBlock translates in local space, so the tilt also angles the fall. Blocks in
			// the right or left third drift toward the centre, and middle blocks drift either way.
			if (fallingBlock.transform.position.x > screenWidth / 3f)
            {
				Vector3 rotationLeft = new Vector3 (0, 0, Random.Range(-15f, 0f));
				fallingBlock.transform.rotation = Quaternion.Euler(rotationLeft);
			}

			else if (fallingBlock.transform.position.x < -screenWidth / 3f)
            {
				Vector3 rotationRight = new Vector3 (0, 0, Random.Range(0f, 15f));
				fallingBlock.transform.rotation = Quaternion.Euler(rotationRight);
			}

			else
            {
				Vector3 rotationAny = new Vector3 (0, 0, Random.Range(-15f, 15f));
				fallingBlock.transform.rotation = Quaternion.Euler(rotationAny);
			}

			fallingBlock.transform.localScale = randomScale;
			fallingBlock.transform.parent = transform;
        }
    }

}
