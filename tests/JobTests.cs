// One short test a job of shared/JOBS.md, then the rules that the jobs rest on: each through the start's
// scenes on the stand-in engine, driven by the start's typed commands.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every fact reads and writes static game state such as PlayerPrefs, Engine.scene and the gamevars
/// fields, which is why the assembly attribute above turns off parallel runs.
/// </summary>
public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for each fact, so this runs before every test. It clears saved
	/// prefs, seeds Random with 7 so spawn positions repeat between runs, builds the scenes and
	/// loads "logo".
	/// </summary>
	public JobTests(){
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		Game.BuildScenes();
		Engine.Load("logo");
	}

	// ### HELPERS ###
	static GameObject Droplet { get { return GameObject.FindWithTag("Player"); } }

	/// <summary>
	/// Caught and spent objects are parked far to the left (a caught target sits at x = -30 below),
	/// so only objects right of x = -20 count as in play.
	/// </summary>
	static GameObject[] InPlay(string tag){
		return GameObject.FindGameObjectsWithTag(tag).Where(live => live.transform.position.x > -20).ToArray();
	}
	/// <summary>
	/// Steps the game 0.02 s at a time until find returns something. The limit of 1000 steps is
	/// 1000 × 0.02 = 20 s of game time.
	/// </summary>
	static GameObject WaitFor(Func<GameObject> find){
		GameObject found;
		for(int frame = 0; (found = find()) == null; frame++){
			Assert.True(frame < 1000, "nothing came in 20 s");
			Game.Command("wait 0.02");
		}
		return found;
	}
	/// <summary>
	/// Waits past the 2 s splash into the titles, presses return to start a game, then runs one
	/// frame so the game scene's objects exist before the caller looks for them.
	/// </summary>
	static void StartGame(){
		Game.Command("wait 2.1");
		Game.Command("key return");
		Game.Command("wait 0.02");
	}
	/// <summary>
	/// Of the targets still in play, picks the lowest one above the droplet, or null if none are
	/// above it.
	/// </summary>
	static GameObject NextTarget(){
		return InPlay("target").Where(target => target.transform.position.y > Droplet.transform.position.y).OrderBy(target => target.transform.position.y).FirstOrDefault();
	}
	/// <summary>
	/// Steering moves the droplet 10 units a second, so the time is distance / 10. For example,
	/// from x = 0 to x = -3 this sends "left 0.3". The invariant format keeps the decimal point
	/// whatever the culture.
	/// </summary>
	static void Steer(float x){
		float distance = x - Droplet.transform.position.x;
		Game.Command(FormattableString.Invariant($"{(distance < 0 ? "left" : "right")} {Math.Abs(distance) / 10}"));
	}
	/// <summary>
	/// Waits until the target leaves play, whether it was caught or not; it does not check that the
	/// catch happened.
	/// </summary>
	static void CatchNextTarget(){
		GameObject target = WaitFor(NextTarget);
		Steer(target.transform.position.x);
		WaitFor(() => target.transform.position.x < -20 ? target : null);
	}
	/// <summary>
	/// Each frame this dodges 0.02 s away from a target within 2 units horizontally, going right
	/// when the target is left of centre and left otherwise. Without a target nearby it only waits,
	/// so the life timer runs the droplet down. It fails after 20 s.
	/// </summary>
	static void DodgeUntilDeath(){
		for(int frame = 0; createUniverse.playerIsAlive; frame++){
			Assert.True(frame < 1000, "the droplet lived past 20 s");
			GameObject target = NextTarget();
			bool near = target != null && Math.Abs(target.transform.position.x - Droplet.transform.position.x) < 2;
			Game.Command(!near ? "wait 0.02" : target.transform.position.x < 0 ? "right 0.02" : "left 0.02");
		}
	}
	/// <summary>
	/// Matches a GUI label's text exactly, so for example "x3" does not match "x30".
	/// </summary>
	static bool Labelled(string text){
		return GUI.labels.Any(label => label.text == text);
	}

	// ### ONE TEST A JOB ###
	[Fact]
	public void SplashReadsTheRecordAndLoadsTheTitlesAfterTwoSeconds(){
		// The splash copies the saved record into gamevars at once. At 1.9 s the scene is still
		// "logo", and by 2.1 s it is "titles".
		PlayerPrefs.SetInt("RecordScore", 7);
		Game.Command("wait 1.9");
		Assert.Equal("logo", Engine.scene);
		Assert.Equal(7, gamevars.gameScoreRecord);
		Game.Command("wait 0.2");
		Assert.Equal("titles", Engine.scene);
	}

	[Fact]
	public void TitleScreenPlaysItsMusicJigglesPanelStartAndStartsAGame(){
		// Just past the 2 s splash. All six sources must hold distinct clips and sit on the one
		// "audio controller" object.
		Game.Command("wait 2.12");
		AudioSource[] sources = { audiobank.audioMenuClick, audiobank.audioMusicGame, audiobank.audioMusicTitle, audiobank.audioMusicResults, audiobank.audioCollect, audiobank.audioExplosion };
		Assert.Equal(6, sources.Select(source => source.clip.name).Distinct().Count());
		Assert.All(sources, source => Assert.Same(GameObject.Find("audio controller"), source.gameObject));
		Assert.True(audiobank.audioMusicTitle.isPlaying);
		Transform panel = GameObject.Find("panel-start").transform;
		Vector3 before = panel.position;
		// One frame later the panel's x has moved but stays within 0.05 of 0, while y stays near
		// -2.
		Game.Command("wait 0.02");
		Assert.NotEqual(before.x, panel.position.x);
		Assert.InRange(panel.position.x, -0.05f, 0.05f);
		Assert.InRange(panel.position.y, -2.05f, -1.95f);
		Game.Command("key return");
		Assert.Equal("trajectory", Engine.scene);

		// Reloads the titles to check that clicking the panel also starts a game, not only the
		// return key.
		Engine.Load("titles");
		Game.Command("click panel-start");
		Assert.Equal("trajectory", Engine.scene);
	}

	[Fact]
	public void SteeringMovesTheDropletByAxisAndTiltWithinTheEdges(){
		// At 10 units a second, "right 0.2" gives x = 2. Tilt 0.5 for 0.2 s adds 2 more, giving 4.
		// Tilt 1 for 0.5 s would reach 9 but stops at 5, and "left 1.5" would reach -10 but stops
		// at -5.
		StartGame();
		Game.Command("right 0.2");
		Assert.Equal(2, Droplet.transform.position.x, 3);
		Game.Command("tilt 0.5 0.2");
		Assert.Equal(4, Droplet.transform.position.x, 3);
		Game.Command("tilt 1 0.5");
		Assert.Equal(5, Droplet.transform.position.x, 3);
		Game.Command("left 1.5");
		Assert.Equal(-5, Droplet.transform.position.x, 3);
	}

	[Fact]
	public void LifeRunsDownTheDropletAndItsDeathEndsTheGame(){
		StartGame();
		// Height is 2 × timer / 3.5 and red is timer / 3.5, so a timer of 3.5 gives a height of 2
		// and full red.
		Assert.Equal(5.48f, playerBehaviour.playerLifeTimer, 3);
		CatchNextTarget();
		Game.Command("wait 1");
		Assert.Equal(2 * playerBehaviour.playerLifeTimer / 3.5f, Droplet.transform.localScale.y, 3);
		Assert.Equal(playerBehaviour.playerLifeTimer / 3.5f, Droplet.GetComponent<Renderer>().material.color.r, 3);
		// After death the droplet is gone. One frame later the game music has stopped, the
		// explosion is playing, and the shockwave scale is 0.02 × 20 = 0.4. The scene stays
		// "trajectory" for about 2 s before "results", where the single catch gives a final score
		// of 1.
		DodgeUntilDeath();
		Assert.Null(Droplet);
		Game.Command("wait 0.02");
		Assert.False(audiobank.audioMusicGame.isPlaying);
		Assert.True(audiobank.audioExplosion.isPlaying);
		Transform shockwave = GameObject.Find("shockwave").transform;
		Assert.Equal(0.02f * 20, shockwave.localScale.x, 3);
		Game.Command("wait 1.86");
		Assert.Equal("trajectory", Engine.scene);
		Game.Command("wait 0.2");
		Assert.Equal("results", Engine.scene);
		Assert.Equal(1, gamevars.gameScoreFinal);
	}

	[Fact]
	public void TargetsFallFromTheTopAndACatchScoresRefillsAndFlashes(){
		StartGame();
		// The first target appears between 2.08 s and 2.10 s. It starts at y = 11.8 with a
		// whole-number x from -5 to 4, and falls 10 units a second, so 0.5 s later it is at 6.8.
		Game.Command("wait 2.08");
		Assert.Empty(InPlay("target"));
		Game.Command("wait 0.02");
		Transform target = Assert.Single(InPlay("target")).transform;
		Assert.Equal(11.8f, target.position.y, 3);
		Assert.InRange(target.position.x, -5, 4);
		Assert.Equal(Math.Round(target.position.x), target.position.x);
		Game.Command("wait 0.5");
		Assert.Equal(6.8f, target.position.y, 3);
		// A catch sets the combo and score to 1, plays the collect sound, tints the background and
		// parks the target at x = -30. The explosion lasts a little under 2.02 s before it leaves
		// Engine.objects.
		CatchNextTarget();
		Assert.Equal(1, gamevars.currentCombo);
		Assert.Equal(1, gamevars.gameScoreCurrent);
		Assert.Equal(3.48f, playerBehaviour.playerLifeTimer, 3);
		Assert.True(audiobank.audioCollect.isPlaying);
		Assert.Equal(0.995f, Camera.main.backgroundColor.r, 3);
		Assert.Equal(-30, target.position.x);
		GameObject explosion = GameObject.Find("explosion");
		Game.Command("wait 1.96");
		Assert.Contains(explosion, Engine.objects);
		Game.Command("wait 0.06");
		Assert.DoesNotContain(explosion, Engine.objects);
	}

	[Fact]
	public void CombosShowTheLabelMakeBurstsAndSpeedThePlates(){
		// The label stays transparent below a combo of 3. From the third catch the plate speed is
		// 10 and each further catch adds 10. The burst appears only at the fifth catch and fades
		// out within about 0.52 s.
		StartGame();
		GameObject label = GameObject.Find("combo counter");
		CatchNextTarget();
		CatchNextTarget();
		Assert.Equal(0, label.GetComponent<Renderer>().material.color.a);
		CatchNextTarget();
		Game.Command("wait 0.3");
		Assert.Equal("x3", label.GetComponent<TextMesh>().text);
		Assert.Equal(1, label.GetComponent<Renderer>().material.color.a);
		Assert.InRange(label.transform.rotation.eulerAngles.z, -25, 25);
		Assert.InRange(label.transform.localScale.x, 0.8f, 0.95f);
		Assert.Equal(10, gamevars.plateMoveSpeedCurrent);
		CatchNextTarget();
		Assert.Equal(20, gamevars.plateMoveSpeedCurrent);
		Assert.Null(GameObject.Find("burst"));
		CatchNextTarget();
		Assert.Equal(30, gamevars.plateMoveSpeedCurrent);
		Renderer burst = GameObject.Find("burst").GetComponent<Renderer>();
		Game.Command("wait 0.4");
		Assert.InRange(burst.material.color.a, 0.1f, 0.3f);
		Game.Command("wait 0.12");
		Assert.Null(GameObject.Find("burst"));
	}

	[Fact]
	public void ObstaclesFallAfterSevenCatchesAndEndTheLifeOnTouch(){
		// The obstacle timer stays at 5 through six catches. The seventh lowers it by 2.75 / 15 to
		// about 4.8167. The first obstacle comes about 2.2 s after that catch, at a half-unit x
		// from -4.5 to 3.5. Steering under it ends the life.
		StartGame();
		for(int catches = 0; catches < 7; catches++){
			Assert.Equal(5, gamevars.obstacleSpawnTimerCurrent);
			CatchNextTarget();
		}
		float seventhCatch = Time.time;
		Assert.Equal(5 - 2.75f / 15, gamevars.obstacleSpawnTimerCurrent, 4);
		CatchNextTarget();
		Assert.Empty(InPlay("obstacle"));
		Transform obstacle = WaitFor(() => InPlay("obstacle").FirstOrDefault()).transform;
		Assert.Equal(2.2f, Time.time - seventhCatch, 1);
		Assert.InRange(obstacle.position.x, -4.5f, 3.5f);
		Assert.Equal(0.5f, obstacle.position.x - Math.Floor(obstacle.position.x), 3);
		Steer(obstacle.position.x);
		WaitFor(() => obstacle.position.x < -20 ? obstacle.gameObject : null);
		Assert.False(createUniverse.playerIsAlive);
	}

	[Fact]
	public void PlatesDriftDownByLayerAndComeBackAbove(){
		StartGame();
		// Eighteen plates in three layers of six. Each frame a plate's red is 0.45 + 0.15 × layer
		// and its drop is 0.02 × 10 / (layer + 2), so layer 0 drops 0.1 and layer 2 drops 0.05. A
		// step that would pass -15 instead puts the plate back at y 13 to 15. The count of 300
		// frames (6 s) must hit that case at least once.
		GameObject[] plates = Engine.objects.Where(live => live.name == "plate").ToArray();
		Assert.Equal(new[] { 6, 6, 6 }, plates.GroupBy(plate => plate.GetComponent<plateBehaviour>().layerNumber).Select(layer => layer.Count()));
		int comeBack = 0;
		for(int frame = 0; frame < 300; frame++){
			float[] before = plates.Select(plate => plate.transform.position.y).ToArray();
			Game.Command("wait 0.02");
			for(int p = 0; p < plates.Length; p++){
				int layer = plates[p].GetComponent<plateBehaviour>().layerNumber;
				Assert.Equal(0.45f + 0.15f * layer, plates[p].GetComponent<Renderer>().material.color.r, 3);
				float step = 0.02f * 10 / (layer + 2);
				if(before[p] - step < -15){
					comeBack++;
					Assert.InRange(plates[p].transform.position.y, 13, 15);
					Assert.InRange(plates[p].transform.position.x, -6, 6);
				}
				else Assert.Equal(before[p] - step, plates[p].transform.position.y, 3);
			}
		}
		Assert.True(comeBack > 0);
	}

	[Fact]
	public void HudShowsTheScoreAtTheBottomDuringPlay(){
		// The score label sits at 95 % of the screen height minus 25 pixels.
		StartGame();
		Assert.Contains(GUI.labels, label => label.text == "0" && label.position.y == Screen.height * 0.95f - 25);
		CatchNextTarget();
		Assert.Contains(GUI.labels, label => label.text == "1" && label.position.y == Screen.height * 0.95f - 25);
	}

	[Fact]
	public void ResultsSaveAHigherRecordShowBothScoresAndGoHome(){
		// Prefs start cleared, so a final score of 1 beats the record and is saved. GUI y grows
		// downward, so each label's y is the screen height minus its panel's screen point, less
		// 25.
		StartGame();
		CatchNextTarget();
		DodgeUntilDeath();
		Game.Command("wait 2.1");
		Assert.Equal("results", Engine.scene);
		Assert.Equal(1, PlayerPrefs.GetInt("RecordScore"));
		Assert.True(audiobank.audioMusicResults.isPlaying);
		Vector3 scores = Camera.main.WorldToScreenPoint(GameObject.Find("panel-scores").transform.position);
		Assert.Contains(GUI.labels, label => label.text == "Final Score:\n1" && label.position.x == scores.x - 150 && label.position.y == Screen.height - scores.y - 25);
		Vector3 record = Camera.main.WorldToScreenPoint(GameObject.Find("panel-hiscores").transform.position);
		Assert.Contains(GUI.labels, label => label.text == "Record Score:\n1" && label.position.y == Screen.height - record.y - 25);
		Game.Command("click panel-home");
		Assert.Equal("titles", Engine.scene);
	}

	[Fact]
	public void DebugKeysStartObstaclesSetAScoreAndClearThePrefs(){
		// Key 0 resets the obstacle counter and drops the spawn timer to its 0.25 minimum, giving
		// one obstacle by 2.24 s and a second one 0.26 s later. Key 9 sets a score from 10 to 39,
		// and key 5 clears the saved record.
		PlayerPrefs.SetInt("RecordScore", 5);
		StartGame();
		Assert.True(Labelled("currentCombo: 0"));
		Game.Command("key 0");
		Assert.Equal(0, createUniverse.obstacleActivateCounter);
		Assert.Equal(0.25f, gamevars.obstacleSpawnTimerCurrent);
		Game.Command("wait 2.24");
		Assert.Single(InPlay("obstacle"));
		Game.Command("wait 0.26");
		Assert.Equal(2, InPlay("obstacle").Length);
		Game.Command("key 9");
		Assert.InRange(gamevars.gameScoreCurrent, 10, 39);
		Game.Command("key 5");
		Assert.Equal(0, PlayerPrefs.GetInt("RecordScore"));
	}

	// ### THE RULES THAT THE JOBS REST ON ###
	[Fact]
	public void SpawnIntervalDoesNotShortenBelowItsMinimum(){
		// Once key 0 has set the minimum of 0.25, a catch does not lower the spawn interval any
		// further.
		StartGame();
		Game.Command("key 0");
		CatchNextTarget();
		Assert.Equal(0.25f, gamevars.obstacleSpawnTimerCurrent);
	}

	[Fact]
	public void PlatesSpeedUpToTheirMaximumWhereTheStreakShows(){
		// Setting the fields directly starts the game at a combo of 3 and a speed of 90. The
		// streak stays hidden at 90. The next catch brings the speed to the 100 cap and shows the
		// streak, and a further catch holds the speed at 100.
		StartGame();
		Renderer streak = GameObject.Find("streak").GetComponent<Renderer>();
		gamevars.currentCombo = 3;
		gamevars.plateMoveSpeedCurrent = 90;
		Game.Command("wait 0.02");
		Assert.False(streak.enabled);
		CatchNextTarget();
		Assert.Equal(100, gamevars.plateMoveSpeedCurrent);
		Assert.True(streak.enabled);
		CatchNextTarget();
		Assert.Equal(100, gamevars.plateMoveSpeedCurrent);
	}

	[Fact]
	public void AMissedTargetResetsTheComboAndBelowTheFieldTheSlowestPlates(){
		// Four catches bring the plate speed to 20. Steering to the far edge misses the target.
		// Once the target is 2.1 below the droplet the combo is already 0 while the speed is still
		// 20, and the speed only falls back to 10 when the target leaves play.
		StartGame();
		for(int catches = 0; catches < 4; catches++) CatchNextTarget();
		Assert.Equal(20, gamevars.plateMoveSpeedCurrent);
		Transform target = WaitFor(NextTarget).transform;
		Steer(target.position.x < 0 ? 5 : -5);
		WaitFor(() => target.position.y < Droplet.transform.position.y - 2.1f ? target.gameObject : null);
		Assert.Equal(0, gamevars.currentCombo);
		Assert.Equal(20, gamevars.plateMoveSpeedCurrent);
		WaitFor(() => target.position.x < -20 ? target.gameObject : null);
		Assert.Equal(10, gamevars.plateMoveSpeedCurrent);
	}

	[Fact]
	public void ALowerFinalScoreLeavesTheRecordAndReturnStartsANewGame(){
		// Dying with a score of 0 keeps the record of 50 both on screen and in prefs.
		PlayerPrefs.SetInt("RecordScore", 50);
		StartGame();
		DodgeUntilDeath();
		Game.Command("wait 2.1");
		Assert.True(Labelled("Record Score:\n50"));
		Assert.True(Labelled("Final Score:\n0"));
		Assert.Equal(50, PlayerPrefs.GetInt("RecordScore"));
		Game.Command("key return");
		Assert.Equal("trajectory", Engine.scene);
	}

	[Fact]
	public void AnObstacleThatTouchesATargetIsRemoved(){
		// After moving an obstacle onto a target, the count over all positions, parked ones
		// included, since FindGameObjectsWithTag has no x filter, must be 29 one frame later.
		StartGame();
		Game.Command("key 0");
		Transform obstacle = WaitFor(() => InPlay("obstacle").FirstOrDefault()).transform;
		obstacle.position = WaitFor(NextTarget).transform.position;
		Game.Command("wait 0.02");
		Assert.Equal(29, GameObject.FindGameObjectsWithTag("obstacle").Length);
	}
}
