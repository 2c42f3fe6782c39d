/*
 * Holds speed and timing settings on a component whose Start does nothing.
 */
using UnityEngine;

[System.Serializable]
public class arrowBehaviour : MonoBehaviour {
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
	}
	
	// ### VARIABLES ###
    float arrowSpeed = 1.0f;
    float secondsToFade = 2.0f;
    float waitForABit = 1.0f;

}
