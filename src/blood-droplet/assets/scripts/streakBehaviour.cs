/*
 * Shows its renderer only while plateMoveSpeedCurrent has reached plateMoveSpeedMax, 100 by
 * default, and hides it otherwise, checking again each frame.
 */
using UnityEngine;

[System.Serializable]
public class streakBehaviour : MonoBehaviour {

	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
	}
	public void Update(){
		
		if(gamevars.plateMoveSpeedCurrent >= gamevars.plateMoveSpeedMax){
		((Renderer)GetComponent(typeof(Renderer))).enabled = true;
		}
		else{
		((Renderer)GetComponent(typeof(Renderer))).enabled = false;
		}
		
	}
	
}
