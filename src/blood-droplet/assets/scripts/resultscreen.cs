/*
 * Loads the saved record, raises it to the final score if beaten and saves it back; it then
 * instantiates the audio controller and starts the results music.
 */
using UnityEngine;

[System.Serializable]
public class resultscreen : MonoBehaviour {
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		// record score
		gamevars.gameScoreRecord = PlayerPrefs.GetInt("RecordScore");
		if(gamevars.gameScoreFinal > gamevars.gameScoreRecord){
			gamevars.gameScoreRecord = gamevars.gameScoreFinal;
			}
		// Written even when the record is unchanged.
		PlayerPrefs.SetInt("RecordScore", gamevars.gameScoreRecord);
		
		// audio controller
		Instantiate(audioController, new Vector3(0,0,0), Quaternion.identity);
		
		// start music
		audiobank.audioMusicResults.Play();
	}
	public void Update(){
	}
	
	// ### PUBLIC VARS ###
	public GameObject audioController;
	
}
