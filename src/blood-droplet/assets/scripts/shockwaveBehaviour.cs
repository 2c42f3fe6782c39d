/*
 * On start, stops the game music and plays the explosion sound through the audiobank statics. Each
 * frame, it sets its scale to explosionSize at the elapsed time, times 20.
 */
using UnityEngine;

[System.Serializable]
public class shockwaveBehaviour : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		audiobank.audioMusicGame.Stop();
		audiobank.audioExplosion.Play();
	}
	public void Update(){
		explosionSizeTime += Time.deltaTime;
		float explosionScale = explosionSize.Evaluate(explosionSizeTime) * 20;
		transform.localScale = new Vector3(explosionScale, explosionScale, 1);
	}
	
	
	// ### PRIVATE VARS ###
	float	explosionSizeTime;
	
	// ### PUBLIC VARS ###
	public AnimationCurve explosionSize;
	
}
