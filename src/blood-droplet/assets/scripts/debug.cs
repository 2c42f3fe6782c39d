/*
 * Developer shortcuts: key 0 unlocks obstacles at the shortest interval, key 9 sets a random score
 * from 10 to 39, and key 5 wipes all saved preferences, including the record score. It also prints
 * the current combo in the top-left corner.
 */
using UnityEngine;

[System.Serializable]
public class debug : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
	}
	public void Update(){
		if(Input.GetKeyDown("0")){
			createUniverse.obstacleActivateCounter 	= 0;
			gamevars.obstacleSpawnTimerCurrent 		= gamevars.obstacleSpawnTimerMin;
		}
		if(Input.GetKeyDown("9")){
			gamevars.gameScoreCurrent = Random.Range(10, 40);
		}
		
		if(Input.GetKeyDown("5")){
			PlayerPrefs.DeleteAll();
		}
	}
	public void OnGUI(){
		GUI.Label(new Rect(5, 5, 300, 50), "currentCombo: " + gamevars.currentCombo);
	}
	
}
