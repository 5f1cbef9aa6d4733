/*
 * Moves the player from raw input at a constant speed, keeps it inside the view vertically and
 * wraps it from one side to the other. When it touches a FallingBlock-tagged trigger it raises
 * OnPlayerDeath and then destroys itself. The bounds are computed once at Start from the camera
 * and half the player's scale.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

    public float playerSpeed = 10;
	public float screenHeight;
	public float screenWidth;

    public event System.Action OnPlayerDeath;

    void Start () {
		GetScreenSize ();  
    }

	void GetScreenSize() {

		float playerWidth = transform.localScale.x / 2f;
		float playerHeight = transform.localScale.y / 2f;

		// Adding the half-width lets the player leave the view fully before it wraps. Subtracting
		// the half-height keeps the player fully visible.
		screenWidth = Camera.main.aspect * Camera.main.orthographicSize + playerWidth;
		screenHeight =  Camera.main.orthographicSize - playerHeight;

	}
    
    void Update() {
        playerMove ();
        vertLimit ();
        wallSwitch ();
    }

    void playerMove() {

        Vector3 moveDirection = new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0);
		// Normalizing keeps diagonal speed equal to straight speed.
		Vector3 playerVelocity = moveDirection.normalized * playerSpeed * Time.deltaTime;
        
        transform.position += playerVelocity;
    }

    void vertLimit() {
		float playerVertPosition = transform.position.y;

		if (playerVertPosition > screenHeight) {
			Vector3 newTopPosition = new Vector3 (transform.position.x, screenHeight - 0.01f, 0);
			transform.position = newTopPosition;
		} 

		if (playerVertPosition < -screenHeight) {
			Vector3 newBottomPosition = new Vector3 (transform.position.x, -screenHeight + 0.01f, 0);
			transform.position = newBottomPosition;
		}
    }

	void wallSwitch() {
		float playerHorizPosition = transform.position.x;

		if (playerHorizPosition > screenWidth) {
			// The player lands exactly on the opposite bound, which the strict comparison does not
			// trigger again.
			Vector3 newRightPosition = new Vector3 (-screenWidth, transform.position.y, 0);
			transform.position = newRightPosition;
		} 

		if (playerHorizPosition < -screenWidth) {
			Vector3 newLeftPosition = new Vector3 (screenWidth, transform.position.y, 0);
			transform.position = newLeftPosition;
		}
	}

    void OnTriggerEnter2D (Collider2D triggerCollider) {
        if (triggerCollider.tag == "FallingBlock") {
            if (OnPlayerDeath != null) {
                OnPlayerDeath();
            }
            Destroy(gameObject);
        }
    }


}
