/*
 * Draws the current score, centred horizontally near the bottom of the screen, in the GameText
 * skin on every GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class HUD : MonoBehaviour {
	
	public void Start(){
	
	}
	
	public void Update(){
	
	}
	
	public void OnGUI(){
		GUI.skin = GameText;
		
		GUI.Label(new Rect(Screen.width * 0.500f - 150, Screen.height * 0.95f - 25, 300, 50), "" + gamevars.gameScoreCurrent);
	}
	
	public GUISkin GameText;

}
