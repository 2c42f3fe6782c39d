/*
 * Burst effect that turns to a random angle from 0 to 358 degrees and scales each frame to its
 * curve value at the elapsed time, times 20. It fades its material alpha by 2 per second and
 * destroys itself once the alpha reaches zero.
 */
using UnityEngine;

[System.Serializable]
public class playerBurstBehaviour : MonoBehaviour {
	
	// ### BUILT-IN FUNCTIONS ###
	public void Start(){
		transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 359));
	}
	public void Update(){
	
		playerBurstSizeTime += Time.deltaTime;
		float playerBurstScale = playerBurstSize.Evaluate(playerBurstSizeTime) * 20;
		transform.localScale = new Vector3(playerBurstScale, playerBurstScale, 1);
		
		// Alpha falls from whatever the material holds, so a burst starting at alpha 1 disappears
		// after 0.5 s.
		float playerBurstAlpha = ((Renderer)GetComponent(typeof(Renderer))).material.color.a - Time.deltaTime * 2;
		
		Color playerBurstColour = ((Renderer)GetComponent(typeof(Renderer))).material.color;
		
		playerBurstColour.a = playerBurstAlpha;
		((Renderer)GetComponent(typeof(Renderer))).material.color = playerBurstColour;
		
		if(((Renderer)GetComponent(typeof(Renderer))).material.color.a <= 0){
			Destroy(gameObject);
		}
	}
	
	// ### PRIVATE VARS ###
	float	playerBurstSizeTime;
	
	// ### PUBLIC VARS ###
	public AnimationCurve playerBurstSize;
	
}
