/*
 * Adds one AudioSource per assigned clip to its own game object when it wakes. It publishes each
 * source through a static field, so any script can play a sound without a reference to this
 * component. The three music sources loop, and the click, collect and explosion sources play once.
 * Awake runs as soon as the component is instantiated, so callers can use the statics right after
 * Instantiate.
 */
using UnityEngine;


[System.Serializable]
public class audiobank : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
			// Each call adds another AudioSource component, so calling it twice for the same clip
			// gives two sources.
			AudioSource newAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
			newAudio.clip = clip;
			newAudio.loop = loop;
			newAudio.playOnAwake = playAwake;
			newAudio.volume = vol;
			return newAudio;
	}
	public void Awake(){
			audioMenuClick = AddAudio(clipMenuClick, false, false, 1.0f);
			audioMusicGame = AddAudio(clipMusicGame, true, false, 1.0f);
			audioMusicTitle = AddAudio(clipMusicTitle, true, false, 1.0f);
			audioMusicResults = AddAudio(clipMusicResults, true, false, 1.0f);
			audioCollect = AddAudio(clipCollect, false, false, 1.0f);
			audioExplosion = AddAudio(clipExplosion, false, false, 1.0f);
	}
	
	// ### PUBLIC VARS ###
	public AudioClip clipMenuClick;
	public AudioClip clipMusicGame;
	public AudioClip clipMusicTitle;
	public AudioClip clipMusicResults;
	public AudioClip clipCollect;
	public AudioClip clipExplosion;
	
	/// <summary>
	/// These statics are overwritten whenever another instance wakes, so they point at the sources
	/// of the most recently created audiobank.
	/// </summary>
	[System.NonSerialized]
	public static AudioSource audioMenuClick;
	[System.NonSerialized]
	public static AudioSource audioMusicGame;
	[System.NonSerialized]
	public static AudioSource audioMusicTitle;
	[System.NonSerialized]
	public static AudioSource audioMusicResults;
	[System.NonSerialized]
	public static AudioSource audioCollect;
	[System.NonSerialized]
	public static AudioSource audioExplosion;

}
