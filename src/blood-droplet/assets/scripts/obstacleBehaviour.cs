/*
 * Pooled obstacle that falls while active at playerMoveSpeedCurrent times gameSpeed and parks back
 * at its pool position once below y = -12. Touching the player zeroes playerLifeTimer, which ends
 * the run on the player's next Update. Touching a target destroys the obstacle, removing it from
 * the pool.
 */
using UnityEngine;

[System.Serializable]
public class obstacleBehaviour : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		obstacleStateActive = false;
		
		// Remembers the pool slot createUniverse placed it at, so it can park there again.
		initialPosition = transform.position;
	}
	public void Update(){
		if(obstacleStateActive == true){
		transform.Translate(new Vector3(0, -1, 0) * Time.deltaTime * gamevars.playerMoveSpeedCurrent * gamevars.gameSpeed);
		}
		
		// A fresh random scale every frame makes it jitter between 0.8 and 1.2 in size.
		transform.localScale = new Vector3(1, 1, 1) * Random.Range(0.8f, 1.2f);
		
		if(transform.position.y < -12){
		obstacleStateActive = false;
		transform.position = initialPosition;
		}
	}
	public void OnCollisionEnter2D(Collision2D otherObject){
		if(otherObject.gameObject.tag == "Player"){
			playerBehaviour.playerLifeTimer = 0;
			
			obstacleStateActive = false;
			transform.position = initialPosition;
		}
		if(otherObject.gameObject.tag == "target"){
			Destroy(gameObject);
		}
	}
	
	// ### PRIVATE VARS ###
	Vector3 initialPosition;
		
	// ### PUBLIC VARS ###
	public bool	obstacleStateActive;
	
}
