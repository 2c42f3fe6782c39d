/*
 * Tints the camera background between a pale red and a darker red, driven by a shared static scale
 * that decays over time.
 */
using UnityEngine;

[System.Serializable]
public class cameraBehaviour : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		startColour = new Color(1.0f, 0.50f, 0.50f);
		targetColour = new Color(0.75f, 0.14f, 0.14f);
	}
	public void Update(){
		// The scale drains by one per second and is clamped at 0. Lerp(target, start, t) gives
		// startColour at 1 and targetColour at 0, so setting the scale to 1 flashes pale and then
		// fades back over one second; Lerp clamps t, so values above 1 still show startColour.
		if(backgroundColourScale > 0){
		backgroundColourScale -= Time.deltaTime;
		}
		if(backgroundColourScale < 0){
		backgroundColourScale = 0;
		}
		
		((Camera)GetComponent(typeof(Camera))).backgroundColor = Color.Lerp(targetColour, startColour, backgroundColourScale);
	}
	
	// ### PRIVATE VARS ###
	Color startColour;
	Color targetColour;
	
	// ### PUBLIC VARS ###
	[System.NonSerialized]
	public static float backgroundColourScale;
}
