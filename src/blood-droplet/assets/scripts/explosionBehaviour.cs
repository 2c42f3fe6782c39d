/*
 * Destroys its game object two seconds after it appears, counting effectTimer down each frame.
 */
using UnityEngine;

[System.Serializable]
public class explosionBehaviour : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
	}
	public void Update(){
		effectTimer -= Time.deltaTime;
		if(effectTimer <= 0){
			Destroy(gameObject);
		}
	}
	
	// ### PRIVATE VARS ###
	float effectTimer = 2.0f;

}
