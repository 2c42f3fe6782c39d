/*
 * Holds game tuning values and the running score, combo and obstacle interval as static fields
 * shared by other scripts; the component does nothing per frame. Statics keep their values across
 * scene loads, which is how the final score reaches the results screen.
 */
using UnityEngine;

[System.Serializable]
public class gamevars : MonoBehaviour {

	public void Start(){
	}
	public void Update(){
	}
	
	
	
	[System.NonSerialized]
	public static float	gameSpeed 	= 1.0f;
	
	/// <summary>
	/// Added to the first spawn timers, the obstacle counter and the player's starting life,
	/// delaying play at round start.
	/// </summary>
	[System.NonSerialized]
	public static float	pauseGameplayForTutorial	= 2.0f;
	
	/// <summary>
	/// playerBehaviour divides its remaining life by this for height and colour; the default
	/// starting life of 5.5 gives a fraction above 1.
	/// </summary>
	[System.NonSerialized]
	public static float	playerLifeTimerMax	= 3.5f;
	
	[System.NonSerialized]
	public static float playerMoveSpeedMin		= 10.0f;
	[System.NonSerialized]
	public static float playerMoveSpeedCurrent	= 10.0f;
	[System.NonSerialized]
	public static float playerMoveSpeedMax		= 10.0f;
	
		[System.NonSerialized]
		public static int	pointsPerTarget	 				= 1;
	
		[System.NonSerialized]
		public static float	targetSpawnTimerMin 			= 1.5f;
		[System.NonSerialized]
		public static float	targetSpawnTimerCurrent 		= 1.5f;
		[System.NonSerialized]
		public static float	targetSpawnTimerMax 			= 1.5f;
		[System.NonSerialized]
		public static int	obstacleActivateCounterMax 		= 5;
		[System.NonSerialized]
		public static int	numberOfTargetsToReachMaxDensity = 15;
	
	/// <summary>
	/// The obstacle interval starts at this value plus the tutorial pause; debug key 0 drops it
	/// straight to the min.
	/// </summary>
	[System.NonSerialized]
	public static float	obstacleSpawnTimerMax	= 3.0f;
	[System.NonSerialized]
	public static float	obstacleSpawnTimerMin	= 0.25f;
	
	[System.NonSerialized]
	public static float plateMoveSpeedMin		= 10.0f;
	[System.NonSerialized]
	public static float plateMoveSpeedCurrent	= 10.0f;
	[System.NonSerialized]
	public static float plateMoveSpeedMax		= 100.0f;
	
	
	/// <summary>
	/// Reset by createUniverse at round start and copied into gameScoreFinal before the results
	/// scene loads; the record is loaded from and saved to PlayerPrefs.
	/// </summary>
	[System.NonSerialized]
	public static int	gameScoreCurrent;
	[System.NonSerialized]
	public static int	gameScoreFinal;
	[System.NonSerialized]
	public static int	gameScoreRecord;
	
	[System.NonSerialized]
	public static int	currentCombo;
	
	[System.NonSerialized]
	public static float	obstacleSpawnTimerCurrent;

}
