// Stand-in for the Unity engine, not Unity: only the parts of UnityEngine that the Blood Droplet scripts,
// the start and the tests call. It does the engine's work in plain code: frames, messages, copies of objects,
// tags, contacts of boxes, input set by the host, scenes built by the host, and saved prefs in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// the host's side of the engine: the live objects, the scenes that the host builds, and one frame
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static string sceneToLoad;
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static void Load(string sceneName){
			objects.Clear();
			touching.Clear();
			GUI.labels.Clear();
			scene = sceneName;
			Console.WriteLine("scene " + sceneName + " loaded");
			scenes[sceneName]();
		}
		public static void Frame(float deltaTime){
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			GUI.labels.Clear();
			for(List<MonoBehaviour> fresh; (fresh = Scripts().Where(script => !script.started).ToList()).Count > 0;){
				foreach(MonoBehaviour script in fresh){
					script.started = true;
					Send(script, "Start");
				}
			}
			Contacts();
			foreach(MonoBehaviour script in Scripts().Where(script => script.started)) Send(script, "Update");
			foreach(MonoBehaviour script in Scripts().Where(script => script.started)) Send(script, "OnGUI");
			Input.keysDown.Clear();
			objects.RemoveAll(live => destroyed.Any(gone => live.transform.IsChildOf(gone.transform)));
			destroyed.Clear();
			if(sceneToLoad != null){
				string next = sceneToLoad;
				sceneToLoad = null;
				Load(next);
			}
		}
		static List<MonoBehaviour> Scripts(){
			return objects.SelectMany(live => live.components.OfType<MonoBehaviour>()).ToList();
		}
		internal static void Send(Component receiver, string message, object value = null){
			MethodInfo method = receiver.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(receiver, value == null ? null : new[] { value });
		}
		// OnCollisionEnter2D to both objects of each pair of boxes that begin to touch in this frame, the later one first
		static void Contacts(){
			// Unity raises OnCollisionEnter2D only for objects with 2D colliders and a rigidbody.
			// Here any object with a public method of that name counts, with its box taken from
			// its position and scale.
			List<GameObject> bodies = objects.Where(live => live.components.Any(part => part.GetType().GetMethod("OnCollisionEnter2D") != null)).ToList();
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
			for(int i = 0; i < bodies.Count; i++){
				for(int j = 0; j < i; j++){
					if(!Touch(bodies[i].transform, bodies[j].transform)) continue;
					now.Add((bodies[i], bodies[j]));
					if(touching.Contains((bodies[i], bodies[j]))) continue;
					bodies[i].SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = bodies[j] });
					bodies[j].SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = bodies[i] });
				}
			}
			touching = now;
		}
		static bool Touch(Transform a, Transform b){
			return Math.Abs(a.position.x - b.position.x) < (Math.Abs(a.localScale.x) + Math.Abs(b.localScale.x)) / 2
				&& Math.Abs(a.position.y - b.position.y) < (Math.Abs(a.localScale.y) + Math.Abs(b.localScale.y)) / 2;
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Unity clones the whole hierarchy and accepts components too. This takes only a
		/// GameObject, copies its own components shallowly and copies no children.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Component part in source.components){
				Component copied = (Component)part.MemberwiseClone();
				copied.gameObject = copy;
				if(copied is Renderer renderer) renderer.material = new Material { color = renderer.material.color };
				copy.components.Add(copied);
			}
			Engine.objects.Add(copy);
			copy.SendMessage("Awake");
			return copy;
		}
		public static void Destroy(Object obj){
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform.gameObject = this;
		}
		public Component GetComponent(Type type){
			return components.Find(type.IsInstanceOfType);
		}
		public T GetComponent<T>() where T : Component{
			return (T)GetComponent(typeof(T));
		}
		public Component AddComponent(Type type){
			Component part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			return part;
		}
		/// <summary>
		/// A missing receiver is ignored here and any component type may receive, whereas Unity's
		/// default reports an error when no MonoBehaviour has the method.
		/// </summary>
		public void SendMessage(string methodName, object value = null){
			foreach(Component part in components.ToList()) Engine.Send(part, methodName, value);
		}
		/// <summary>
		/// Unity also reads a slash-separated path; here the name must match whole.
		/// </summary>
		public static GameObject Find(string name){
			return Engine.objects.Find(live => live.name == name);
		}
		public static GameObject FindWithTag(string tag){
			return Engine.objects.Find(live => live.tag == tag);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Engine.objects.FindAll(live => live.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public Component GetComponent(Type type){
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	// positions are kept under the parent, with no turn or scale of the parent
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Transform parent {
			get { return parentTransform; }
			set { Vector3 kept = position; parentTransform = value; position = kept; }
		}
		public void Translate(Vector3 translation){
			position = position + translation;
		}
		public bool IsChildOf(Transform other){
			return this == other || (parentTransform != null && parentTransform.IsChildOf(other));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		/// <summary>
		/// A zero vector becomes NaN here, while Unity sets a vector too small to normalize to
		/// zero.
		/// </summary>
		public void Normalize(){
			this = this * (1 / (float)Math.Sqrt(sqrMagnitude));
		}
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Angles stay as given, so -90 stays -90, where Unity reports them within 0 to 360.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z){
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color Lerp(Color a, Color b, float t){
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Screen
	{
		/// <summary>
		/// These sizes are fixed, unlike Unity, which reports the real window.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}

	// the host sets the axes, the keys pressed in this frame and the tilt
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> keysDown = new HashSet<string>();
		public static Vector3 acceleration;

		public static float GetAxis(string axisName){
			return axes.TryGetValue(axisName, out float value) ? value : 0;
		}
		public static bool GetKeyDown(string name){
			return keysDown.Contains(name);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed){
			generator = new System.Random(seed);
		}
		// min..max, both included
		public static float Range(float min, float max){
			return min + (max - min) * generator.Next(0x1000001) / 0x1000000;
		}
		// min..max, max left out
		public static int Range(int min, int max){
			return generator.Next(min, max);
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	// an orthographic view over the screen, centred on the camera
	public class Camera : Component
	{
		public Color backgroundColor;
		public float orthographicSize = 5;

		public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }

		public Vector3 WorldToScreenPoint(Vector3 position){
			float pixelsPerUnit = Screen.height / (2 * orthographicSize);
			Vector3 offset = position - transform.position;
			return new Vector3(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, offset.z);
		}
	}

	// a blank placeholder: no fonts are drawn here
	public class GUISkin
	{
	}

	// the labels drawn in this frame, kept for the host to show
	public static class GUI
	{
		public static GUISkin skin;
		public static List<(Rect position, string text)> labels = new List<(Rect position, string text)>();

		public static void Label(Rect position, string text){
			labels.Add((position, text));
		}
	}

	// a named blank placeholder: no sound is made here
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// Both start false and 0 here, while Unity starts playOnAwake true and volume 1; nothing
		/// here acts on playOnAwake.
		/// </summary>
		public bool playOnAwake;
		public float volume;
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
			Console.WriteLine("audio: play " + clip.name);
		}
		public void Stop(){
			isPlaying = false;
			Console.WriteLine("audio: stop " + clip.name);
		}
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value){
			this.time = time;
			this.value = value;
		}
	}

	// straight lines between the keys, flat before the first and after the last
	public class AnimationCurve
	{
		Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys){
			this.keys = keys;
		}
		public float Evaluate(float time){
			// In Unity, keys made with only time and value have flat tangents, so its curve eases
			// between them instead of running straight.
			int next = Array.FindIndex(keys, key => key.time >= time);
			if(next <= 0) return keys[next < 0 ? keys.Length - 1 : 0].value;
			Keyframe before = keys[next - 1], after = keys[next];
			return before.value + (after.value - before.value) * (time - before.time) / (after.time - before.time);
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	// kept in a file beside the program, so that the prefs outlive it
	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read(){
			return File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
		}
		public static int GetInt(string key){
			return Read().TryGetValue(key, out int value) ? value : 0;
		}
		public static void SetInt(string key, int value){
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
		public static void DeleteAll(){
			File.Delete(path);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Unity loads it at the end of the frame
		public static void LoadScene(string sceneName){
			Engine.sceneToLoad = sceneName;
		}
	}
}
