/*
 * Moves the player sideways from the horizontal axis and device tilt, clamped to x between -5 and
 * 5, while a life timer drains. The timer sets the sprite's height and fades it from white to
 * black. When the timer reaches zero, it flags createUniverse.playerIsAlive false, spawns a
 * shockwave and destroys itself. Touching a target while the combo is 5 or more spawns a burst
 * effect.
 */
using UnityEngine;

[System.Serializable]
public class playerBehaviour : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		playerSpeedLocal		= 20.0f;
		// With the default values: 1.5 × 2 + 0.5 + 2 = 5.5 seconds of life.
		playerLifeTimer 		= gamevars.targetSpawnTimerCurrent * 2 + 0.5f + gamevars.pauseGameplayForTutorial;
		
		startColour = new Color(1, 1, 1);
		targetColour = new Color(0, 0, 0);
		
		// The trail is parented to the player so it follows, then offset 0.2 in local z.
		trailObject = (GameObject)Instantiate(trailPrefab, transform.position, Quaternion.identity);
		trailObject.transform.parent = gameObject.transform;
		
		Vector3	trailObjectPosition = trailObject.transform.localPosition;
		trailObjectPosition.z = trailObject.transform.localPosition.z + 0.2f;
		trailObject.transform.localPosition = trailObjectPosition;
	}
	public void Update(){
		float inputMove = Input.GetAxis("Horizontal");
		transform.Translate(new Vector3(inputMove, 0, 0) * Time.deltaTime * gamevars.playerMoveSpeedCurrent);
		
		Vector3 dir = Vector3.zero;
		
		// Only the tilt x is used; the vector is normalised if longer than 1 and then moved at
		// playerSpeedLocal units per second.
		dir.x = Input.acceleration.x;
		
		if (dir.sqrMagnitude > 1){
			dir.Normalize();
		}
		
		dir *= Time.deltaTime;
		transform.Translate (dir * playerSpeedLocal);
		
		// collision boundary - left
		if(transform.position.x < -5){
			float	newPosX	= -5.0f;
			
			Vector3	currentPos	= transform.position;
			currentPos.x	= newPosX;
			transform.position	= currentPos;
		}
		
		// collision boundary - right
		if(transform.position.x > 5){
			float	newPosX	= 5.0f;
			
			Vector3	currentPos	= transform.position;
			currentPos.x	= newPosX;
			transform.position	= currentPos;
		}
		
		
		// Drains at gameSpeed per second, and obstacles can zero it at once through the static.
		playerLifeTimer -= Time.deltaTime * gamevars.gameSpeed;
		// Height is twice the life fraction: 3.5 left gives 2, 1.75 gives 1, and the starting 5.5
		// gives about 3.1.
		transform.localScale = new Vector3(1, 1 * (playerLifeTimer / gamevars.playerLifeTimerMax) * 2, 1);
		
		// Lerp clamps, so the colour stays white while life exceeds the max and turns black at
		// zero.
		playerColourScale = playerLifeTimer / gamevars.playerLifeTimerMax;
		
		((Renderer)gameObject.GetComponent(typeof(Renderer))).material.color = Color.Lerp(targetColour, startColour, playerColourScale);
		
		if(playerLifeTimer <= 0){
			createUniverse.playerIsAlive = false;
			
			Vector3	objectPosition = transform.position;
			// Places the shockwave at z = -1, off the player's z = 0 plane.
			objectPosition.z = -1.0f;
			shockwaveObject = (GameObject)Instantiate(shockwavePrefab, objectPosition, Quaternion.identity);
			
			Destroy(gameObject);
		}
	}

	public void OnCollisionEnter2D(Collision2D otherObject){
		if(otherObject.gameObject.tag == "target"){
			if(gamevars.currentCombo >= 5){
				playerBurstObject = (GameObject)Instantiate(playerBurstPrefab, transform.position, Quaternion.identity);
			}
		}
	}
	
	// ### PRIVATE VARS ###
	float playerSpeedLocal;
	
	Color startColour;
	Color targetColour;
	
	GameObject	shockwaveObject;
	GameObject	trailObject;
	GameObject	playerBurstObject;
	
	// ### PUBLIC VARS ###
	public GameObject shockwavePrefab;
	public GameObject trailPrefab;
	public GameObject playerBurstPrefab;
	
	/// <summary>
	/// Static so obstacles can set it to 0 on contact.
	/// </summary>
	[System.NonSerialized]
	public static float playerLifeTimer;
	[System.NonSerialized]
	public static float	playerColourScale;
	
}
