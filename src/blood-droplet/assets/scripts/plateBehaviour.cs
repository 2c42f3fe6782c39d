/*
 * Scrolls a background plate downward at plateMoveSpeedCurrent divided by layerNumber+2. Once it
 * falls below y = -15, it respawns at a random x, at a height of 13 to 15 and with a new random
 * size.
 */
using UnityEngine;

[System.Serializable]
public class plateBehaviour : MonoBehaviour {
	public int layerNumber;
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		// Each plate's Start resets the shared speed to its minimum, so a round begins at the slow
		// speed.
		gamevars.plateMoveSpeedCurrent	= gamevars.plateMoveSpeedMin;
	}
	public void Update(){
		// With the default speed of 10, layer 0 moves at 10/2 = 5 units per second and layer 2 at
		// 10/4 = 2.5.
		transform.Translate(new Vector3(0,-1,0) * Time.deltaTime * gamevars.plateMoveSpeedCurrent / (layerNumber+2));
		
		if(transform.position.y < -15.0f){
			float	newPosX	= Random.Range(-6.0f, 6.0f);
			
			Vector3	currentPos	= transform.position;
			currentPos.x	= newPosX;
			transform.position	= currentPos;
			
			
			float	newPosY	= Random.Range(13.0f, 15.0f);
			
			currentPos	= transform.position;
			currentPos.y	= newPosY;
			transform.position	= currentPos;
			
			transform.localScale = new Vector3(Random.Range(5.0f, 15.0f), Random.Range(5.0f, 15.0f), 1);
		}
	}
}
