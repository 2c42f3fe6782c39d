/*
 * Sets up one round of play: it resets the score stats, pre-spawns pools of 10 targets and 30
 * obstacles off to the side, scatters 6 plates on each of 3 colour layers, starts the game music
 * and creates the combo label. Each frame, Update reactivates an inactive pooled target on a
 * random timer. Once the static obstacleActivateCounter is at or below 0, it also reactivates an
 * inactive obstacle every obstacleSpawnTimerCurrent seconds. When playerIsAlive turns false, it
 * waits gameResetTimer, copies the score into gameScoreFinal and loads the results scene.
 */
using UnityEngine;

[System.Serializable]
public class createUniverse : MonoBehaviour {

	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		// level layers
		plateColourArray = new Color[]{new Color(0.45f, 0.05f, 0.05f), new Color(0.60f, 0.05f, 0.05f), new Color(0.75f, 0.05f, 0.05f)};
		
		// core rule check
		playerIsAlive = true;
		// Seconds between the player's death and the switch to the results scene.
		gameResetTimer = 2.0f;
		
		// reset stats
		gamevars.gameScoreCurrent = 0;
		gamevars.gameScoreFinal = 0;
		gamevars.currentCombo = 0;
		// The tutorial pause delays the first spawns; with the default pause of 2, the first
		// target comes after 2.1 s.
		targetSpawnTimer = 0.1f + gamevars.pauseGameplayForTutorial;
		obstacleSpawnTimer = 0.2f + gamevars.pauseGameplayForTutorial;
		gamevars.obstacleSpawnTimerCurrent = gamevars.obstacleSpawnTimerMax + gamevars.pauseGameplayForTutorial;
		// The cast truncates; with a max of 5 and a pause of 2.0 the counter starts at 7, and
		// obstacles are held back until it reaches 0.
		obstacleActivateCounter = (int)(gamevars.obstacleActivateCounterMax + gamevars.pauseGameplayForTutorial);
		
		// create the pool of target game objects
		for(int i = 0; i < 10; i++){
		// Pool members wait in a column at x = -30, one per unit of y; obstacleBehaviour marks
		// itself inactive in Start and records this spot as its parking position.
		targetObject = (GameObject)Instantiate(targetPrefab, new Vector3(-30,i,0), Quaternion.identity);
		}
		
		// create the pool of obstacle game objects
		for(int o = 0; o < 30; o++){
		obstacleObject = (GameObject)Instantiate(obstaclePrefab, new Vector3(-40,o,0), Quaternion.identity);
		}
		
		// create the background plates
		for(int l = 0; l < plateColourArray.Length; l++){
			for(int i = 0; i < 6; i++){
			// A z of 10+l pushes deeper layers further along z, and plateBehaviour divides speed
			// by layerNumber+2, so layer 0 scrolls at half of plateMoveSpeedCurrent and layer 2 at
			// a quarter.
			Vector3	platePosition = new Vector3(Random.Range(-7.0f, 7.0f), Random.Range(-8.0f, 15.0f), 10+l);
			plateObject = (GameObject)Instantiate(platePrefab, platePosition, Quaternion.identity);
			((Renderer)plateObject.GetComponent(typeof(Renderer))).material.color = plateColourArray[l];
			((plateBehaviour)plateObject.GetComponent(typeof(plateBehaviour))).layerNumber = l;
			plateObject.transform.localScale = new Vector3(Random.Range(5.0f, 15.0f), Random.Range(5.0f, 15.0f), 1);
			}
		}
		
		// audio controller
		Instantiate(audioController, new Vector3(0,0,0), Quaternion.identity);
		// start music
		audiobank.audioMusicGame.Play();
		
		// create animated combo label
		comboCounterObject = (GameObject)Instantiate(comboCounterPrefab, new Vector3(0,0,5), Quaternion.Euler(0,0,345));
	}
	public void Update(){
		// spawn targets
		targetSpawnTimer -= Time.deltaTime;
		// The pool is rescanned by tag on each spawn; if every target is already active, nothing
		// spawns but the timer still resets.
		if(targetSpawnTimer <= 0){
			// locate a deactivated target in the pool then spawn it
			GameObject[] targetObjectArray = GameObject.FindGameObjectsWithTag("target");
			for(int t = 0; t < targetObjectArray.Length; t++){
			targetBehaviour getTargetState = (targetBehaviour)targetObjectArray[t].GetComponent(typeof(targetBehaviour));
				if(getTargetState.targetStateActive == false){
				// The int overload of Random.Range excludes its max, so x is a whole number from
				// -5 to 4.
				targetPosition = new Vector3(Random.Range(-5, 5), 12, 0);
				targetObjectArray[t].transform.position = targetPosition;
				getTargetState.targetStateActive = true;
				break;
				}
			}
			
			// select a spawn timer value from the indicated range
			targetSpawnTimer = Random.Range(gamevars.targetSpawnTimerMin, gamevars.targetSpawnTimerMax);
		}
		
		// spawn obstacle
		if(obstacleActivateCounter <= 0){
			// This timer only runs once the counter allows obstacles; it starts at 2.2 s with the
			// default pause.
			obstacleSpawnTimer -= Time.deltaTime;
			if(obstacleSpawnTimer <= 0){
				// locate a deactivated obstacle in the pool then spawn it
				GameObject[] obstacleObjectArray = GameObject.FindGameObjectsWithTag("obstacle");
				for(int o = 0; o < obstacleObjectArray.Length; o++){
				obstacleBehaviour getObstacleState = (obstacleBehaviour)obstacleObjectArray[o].GetComponent(typeof(obstacleBehaviour));
					if(getObstacleState.obstacleStateActive == false){
					// Whole numbers -5 to 3 plus 0.5 give lanes from -4.5 to 3.5, halfway between
					// target columns.
					obstaclePosition = new Vector3(Random.Range(-5, 4) + 0.5f, 12, 0);
					obstacleObjectArray[o].transform.position = obstaclePosition;
					getObstacleState.obstacleStateActive = true;
					break;
					}
				}
				
				// A fixed interval read from gamevars: max plus pause (3 + 2 = 5 s) by default,
				// lowered to the min by debug key 0.
				obstacleSpawnTimer = gamevars.obstacleSpawnTimerCurrent;
			}
		}
		
		// reset after death
		if(playerIsAlive == false){
			gameResetTimer -= Time.deltaTime;
			// The scene loads only after the player has been dead for gameResetTimer seconds.
			if(gameResetTimer <= 0){
				// update final score var for use on results screen
				gamevars.gameScoreFinal = gamevars.gameScoreCurrent;
				
				UnityEngine.SceneManagement.SceneManager.LoadScene("results");
			}
		}
	}
	
	// ### PRIVATE VARS ###
	float	gameResetTimer;
	
	float	targetSpawnTimer;
	float	obstacleSpawnTimer;
	
	Color[] plateColourArray;
	
	GameObject	comboCounterObject;
	GameObject	targetObject;
	GameObject	obstacleObject;
	GameObject	plateObject;
	Vector3	targetPosition;
	Vector3	obstaclePosition;
	
	// ### PUBLIC VARS ###
	public GameObject audioController;
	public GameObject	platePrefab;
	public GameObject 	comboCounterPrefab;
	public GameObject 	targetPrefab;
	public GameObject 	obstaclePrefab;
	
	/// <summary>
	/// Cleared by playerBehaviour when its life timer runs out; Update then counts down to the
	/// results scene.
	/// </summary>
	[System.NonSerialized]
	public static bool	playerIsAlive;
	/// <summary>
	/// Obstacles stay held back while this is above zero; debug key 0 sets it to 0 directly.
	/// </summary>
	[System.NonSerialized]
	public static int	obstacleActivateCounter;
	
}
