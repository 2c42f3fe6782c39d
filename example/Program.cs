// The start of Blood Droplet: Unity's remaining part. It builds the scenes that the scripts load, from their
// public fields and the names and tags that they look up (art and sound are blank placeholders), loads "logo"
// and plays 50 frames a second of game time from commands typed one a line, printing what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds blank prefab objects carrying the components each script expects, registers a builder for
/// each scene in Engine.scenes, then drives the engine from text commands. Main loads logo and
/// prints the screen. Each input line then goes through Command, which sets input state, runs fixed
/// 0.02-second frames and answers with Show's one-line summary of the live objects. Input set for a
/// command is put back to neutral once its frames have run. BuildScenes has to run before any scene
/// loads, because the scene builders capture the prefabs it makes.
/// </summary>
public static class Game
{
	// ### PRIVATE VARS ###
	const float frameTime = 0.02f;

	// ### SCENES ###
	public static void BuildScenes(){
		// Prefabs made here are never live themselves: the scene builders place copies of them on
		// each load, so one prefab can be placed again after every scene change.
		GameObject audioController = Prefab("audio controller", typeof(audiobank));
		audiobank bank = audioController.GetComponent<audiobank>();
		bank.clipMenuClick = new AudioClip { name = "menu-click" };
		bank.clipMusicGame = new AudioClip { name = "music-game" };
		bank.clipMusicTitle = new AudioClip { name = "music-title" };
		bank.clipMusicResults = new AudioClip { name = "music-results" };
		bank.clipCollect = new AudioClip { name = "collect" };
		bank.clipExplosion = new AudioClip { name = "explosion" };

		GameObject target = Prefab("target", typeof(Renderer), typeof(targetBehaviour));
		target.tag = "target";
		// Copies share this field's reference, so every placed target points at this one explosion
		// prefab.
		target.GetComponent<targetBehaviour>().explosionPrefab = Prefab("explosion", typeof(Renderer), typeof(explosionBehaviour));
		GameObject obstacle = Prefab("obstacle", typeof(Renderer), typeof(obstacleBehaviour));
		obstacle.tag = "obstacle";
		GameObject universe = Prefab("universe", typeof(createUniverse));
		createUniverse creator = universe.GetComponent<createUniverse>();
		creator.audioController = audioController;
		creator.platePrefab = Prefab("plate", typeof(Renderer), typeof(plateBehaviour));
		creator.comboCounterPrefab = Prefab("combo counter", typeof(TextMesh), typeof(Renderer), typeof(comboBehaviour));
		creator.targetPrefab = target;
		creator.obstaclePrefab = obstacle;

		GameObject droplet = Prefab("droplet", typeof(Renderer), typeof(playerBehaviour));
		droplet.tag = "Player";
		playerBehaviour player = droplet.GetComponent<playerBehaviour>();
		player.shockwavePrefab = Prefab("shockwave", typeof(Renderer), typeof(shockwaveBehaviour));
		// Grows from 0 to 1 over the first unit of time and stays at 1 after that; at 0.5 it gives
		// 0.5.
		player.shockwavePrefab.GetComponent<shockwaveBehaviour>().explosionSize = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		player.trailPrefab = Prefab("trail");
		player.playerBurstPrefab = Prefab("burst", typeof(Renderer), typeof(playerBurstBehaviour));
		// Reaches 1 already at 0.5 and stays there; at 0.25 it gives 0.5.
		player.playerBurstPrefab.GetComponent<playerBurstBehaviour>().playerBurstSize = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1));

		GameObject streak = Prefab("streak", typeof(Renderer), typeof(streakBehaviour));
		// Starts hidden, so Show lists the streak only once something enables its renderer.
		streak.GetComponent<Renderer>().enabled = false;
		GameObject gameCamera = Prefab("main camera", typeof(Camera), typeof(cameraBehaviour));
		gameCamera.tag = "MainCamera";
		// A second camera of the same name, without cameraBehaviour. Both carry the MainCamera
		// tag, but a load clears the live objects, so only the one placed in the current scene is
		// found.
		GameObject resultsCamera = Prefab("main camera", typeof(Camera));
		resultsCamera.tag = "MainCamera";

		Engine.scenes["logo"] = () => Place(Prefab("logo", typeof(logo)), 0, 0);
		Engine.scenes["titles"] = () => {
			GameObject screen = Prefab("titlescreen", typeof(titlescreen));
			screen.GetComponent<titlescreen>().audioController = audioController;
			Place(screen, 0, 0);
			Place(Prefab("panel-start", typeof(panelBehaviour)), 0, -2);
		};
		Engine.scenes["trajectory"] = () => {
			Place(gameCamera, 0, 0);
			Place(universe, 0, 0);
			Place(droplet, 0, -5);
			Place(Prefab("HUD", typeof(HUD)), 0, 0);
			Place(Prefab("debug", typeof(debug)), 0, 0);
			Place(streak, 0, 0);
		};
		Engine.scenes["results"] = () => {
			GameObject screen = Prefab("resultscreen", typeof(resultscreen));
			screen.GetComponent<resultscreen>().audioController = audioController;
			Place(screen, 0, 0);
			Place(resultsCamera, 0, 0);
			Place(Prefab("panel-scores", typeof(panelBehaviour)), 0, 2);
			Place(Prefab("panel-hiscores", typeof(panelBehaviour)), 0, 0);
			Place(Prefab("panel-home", typeof(panelBehaviour)), 0, -3);
		};
	}
	/// <summary>
	/// The object is not among the live objects, so it gets no frames and Find cannot see it until
	/// Place copies it.
	/// </summary>
	static GameObject Prefab(string name, params Type[] parts){
		GameObject prefab = new GameObject(name);
		foreach(Type part in parts) prefab.AddComponent(part);
		return prefab;
	}
	static void Place(GameObject prefab, float x, float y){
		UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	// ### COMMANDS ###
	public static string Command(string line){
		// An empty or blank line leaves no words, so words[0] throws and the line is answered as
		// unreadable.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try{
			switch(words[0]){
				case "wait": Play(Number(words[1])); break;
				case "left": Hold(-1, Number(words[1])); break;
				case "right": Hold(1, Number(words[1])); break;
				case "tilt":
					// Seconds are read before the tilt is set, so a bad or missing count fails
					// without leaving the tilt on.
					float seconds = Number(words[2]);
					Input.acceleration = new Vector3(Number(words[1]), 0, 0);
					Play(seconds);
					Input.acceleration = Vector3.zero;
					break;
				case "key":
					// The key counts as pressed for one frame only, since each frame clears the
					// pressed keys at its end.
					Input.keysDown.Add(words[1]);
					Engine.Frame(frameTime);
					break;
				case "click":
					// Looks only among live objects, by whole name, and takes the first match.
					GameObject clicked = GameObject.Find(words[1]);
					if(clicked == null) return "nothing is named " + words[1];
					clicked.SendMessage("OnMouseDown");
					Engine.Frame(frameTime);
					break;
				default: return "can't read: " + line;
			}
		}
		catch(Exception problem) when (problem is IndexOutOfRangeException || problem is FormatException){
			return "can't read: " + line;
		}
		return Show();
	}
	static float Number(string word){
		// Invariant culture means "0.5" reads on any machine, while "0,5" throws a
		// FormatException.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
	static void Hold(float horizontal, float seconds){
		Input.axes["Horizontal"] = horizontal;
		Play(seconds);
		Input.axes["Horizontal"] = 0;
	}
	static void Play(float seconds){
		// Frames are counted by rounding seconds over 0.02: 1 gives 50 frames, 0.5 gives 25, and
		// zero or a negative number gives none.
		for(int frame = (int)Math.Round(seconds / frameTime); frame > 0; frame--) Engine.Frame(frameTime);
	}

	// ### WHAT THE SCREEN SHOWS ###
	public static string Show(){
		List<string> shown = new List<string> { Engine.scene };
		// Labels come from the last frame's OnGUI; line breaks become spaces so the summary stays
		// on one line.
		shown.AddRange(GUI.labels.Select(label => $"label \"{label.text.Replace('\n', ' ')}\" at {label.position.x:0},{label.position.y:0}"));
		foreach(GameObject live in Engine.objects){
			Renderer renderer = live.GetComponent<Renderer>();
			// Visible needs a renderer that is on and whose material has alpha above 0.
			bool visible = renderer != null && renderer.enabled && renderer.material.color.a > 0;
			if(live.GetComponent<TextMesh>() is TextMesh text && visible) shown.Add($"text \"{text.text}\" turned {live.transform.rotation.eulerAngles.z:0} size {live.transform.localScale.x:0.00}");
			// Height is the droplet's y scale and colour is the red channel of its material.
			if(live.tag == "Player") shown.Add($"droplet at {At(live)} height {live.transform.localScale.y:0.00} colour {renderer.material.color.r:0.00}");
			// Targets and obstacles at an x of -20 or less are left out.
			if((live.tag == "target" || live.tag == "obstacle") && live.transform.position.x > -20) shown.Add(live.tag + " at " + At(live));
			if(live.name.StartsWith("panel-")) shown.Add($"{live.name} at {live.transform.position.x:0.00},{live.transform.position.y:0.00}");
			if(live.name == "explosion" || live.name == "shockwave" || live.name == "burst") shown.Add($"{live.name} at {At(live)} size {live.transform.localScale.x:0.0} alpha {renderer.material.color.a:0.0}");
			if(live.name == "streak" && visible) shown.Add("streak");
			if(live.GetComponent<Camera>() is Camera view) shown.Add($"background {view.backgroundColor.r:0.00},{view.backgroundColor.g:0.00},{view.backgroundColor.b:0.00}");
		}
		IEnumerable<GameObject> plates = Engine.objects.Where(live => live.name == "plate");
		// Each plate shows as its red channel and rounded y, such as 0.50@3, after the shared
		// plate speed.
		if(plates.Any()) shown.Add($"plates at speed {gamevars.plateMoveSpeedCurrent}: " + string.Join(" ", plates.Select(plate => $"{plate.GetComponent<Renderer>().material.color.r:0.00}@{plate.transform.position.y:0}")));
		return string.Join(" | ", shown);
	}
	static string At(GameObject live){
		return $"{live.transform.position.x:0.0},{live.transform.position.y:0.0}";
	}

	public static void Main(){
		// Makes the summary's formatted numbers use a dot on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		BuildScenes();
		Engine.Load("logo");
		Console.WriteLine(Show());
		// Runs until input ends, when ReadLine gives null.
		for(string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Command(line));
	}
}
