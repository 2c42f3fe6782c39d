/*
 * Drives menu panels by game object name. The panels named panel-start and panel-home jitter
 * around their start position and, when clicked, load the trajectory or titles scene. The panels
 * named panel-scores and panel-hiscores draw the final or record score over themselves.
 */
using UnityEngine;

[System.Serializable]
public class panelBehaviour : MonoBehaviour {
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		initialPosition = transform.position;
	}
	public void Update(){
		if(gameObject.name == "panel-start"
		|| gameObject.name == "panel-home"){
			// The offset of up to 0.05 per axis is applied to the stored position, so the jitter
			// never drifts.
			transform.position = initialPosition + new Vector3(Random.Range(-0.05f, 0.05f), Random.Range(-0.05f, 0.05f), 0);
		}
		
		// Checked on every panel whatever its name, so Return works from any menu panel.
		if(Input.GetKeyDown("return")){
			UnityEngine.SceneManagement.SceneManager.LoadScene("trajectory");
		}
	}
	public void OnMouseDown(){
		if(gameObject.name == "panel-start"){
			UnityEngine.SceneManagement.SceneManager.LoadScene("trajectory");
		}
		if(gameObject.name == "panel-home"){
			UnityEngine.SceneManagement.SceneManager.LoadScene("titles");
		}
	}
	public void OnGUI(){
		GUI.skin = GameText;
		if(gameObject.name == "panel-scores"
		|| gameObject.name == "panel-hiscores"){
			Vector3 guitextpos = Camera.main.WorldToScreenPoint(transform.position);
			// Screen points have y pointing up and GUI space has y pointing down, so y is flipped
			// before the 300×50 label is centred on the panel.
			guitextpos.y = Screen.height - guitextpos.y;
			if(gameObject.name == "panel-hiscores"){
				GUI.Label(new Rect(guitextpos.x - 150, guitextpos.y - 25, 300, 50), "Record Score:\n" + gamevars.gameScoreRecord);
			}
			if(gameObject.name == "panel-scores"){
				GUI.Label(new Rect(guitextpos.x - 150, guitextpos.y - 25, 300, 50), "Final Score:\n" + gamevars.gameScoreFinal);
			}
		}
	}
	
	// ### PUBLIC VARS ###
	public GUISkin GameText;
	
	// ### PRIVATE VARS ###
	Vector3 initialPosition;
	
}
