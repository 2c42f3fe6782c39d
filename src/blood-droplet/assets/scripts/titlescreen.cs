/*
 * Instantiates the audio controller and starts the title music on start; OnGUI only sets the
 * GameText skin.
 */
using UnityEngine;

[System.Serializable]
public class titlescreen : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		// audio controller
		Instantiate(audioController, new Vector3(0,0,0), Quaternion.identity);
		
		// start music
		audiobank.audioMusicTitle.Play();
	}
	public void Update(){
	}
	public void OnGUI(){
		GUI.skin = GameText;
	}
	
	// ### PUBLIC VARS ###
	public GUISkin GameText;
	public GameObject audioController;
}
