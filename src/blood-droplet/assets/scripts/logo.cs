/*
 * Loads the saved record score from PlayerPrefs, which is 0 if none is stored, and then switches
 * to the titles scene after two seconds.
 */
using UnityEngine;

[System.Serializable]
public class logo : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		logoTimer = 2.0f;
		
		gamevars.gameScoreRecord = PlayerPrefs.GetInt("RecordScore");
	}
	public void Update(){
		logoTimer -= Time.deltaTime;
		if(logoTimer <= 0){
			UnityEngine.SceneManagement.SceneManager.LoadScene("titles");
		}
	}
	
	// ### PRIVATE VARS ###
	float logoTimer;
	
}
