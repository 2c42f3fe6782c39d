/*
 * Shows the current combo count as text that, on each refresh, resets to full size at a random
 * tilt, then shrinks while the combo is above 2 and turns invisible otherwise. Clearing the shared
 * static comboUpdated flag requests a refresh, and Update sets it back.
 */
using System;
using UnityEngine;

[Serializable]
public class comboBehaviour : MonoBehaviour
{
	private float scaleModifier;

	[NonSerialized]
	public static bool comboUpdated;

	public virtual void Start()
	{
		comboUpdated = true;
		scaleModifier = 1f;
	}

	public virtual void Update()
	{
		if (!comboUpdated)
		{
			scaleModifier = 1f;
			transform.rotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(-25f, 25f));
			((TextMesh)GetComponent(typeof(TextMesh))).text = "x" + gamevars.currentCombo;
			comboUpdated = true;
		}
		if (gamevars.currentCombo <= 2)
		{
			Renderer hiddenRenderer = (Renderer)GetComponent(typeof(Renderer));
			Color color = hiddenRenderer.material.color;
			color.a = 0f;
			hiddenRenderer.material.color = color;
		}
		if (gamevars.currentCombo > 2)
		{
			Renderer shownRenderer = (Renderer)GetComponent(typeof(Renderer));
			Color color = shownRenderer.material.color;
			color.a = 1f;
			shownRenderer.material.color = color;
			// The scale drops by a third per second of frame time, so it reaches 0.5 after 1.5
			// seconds.
			scaleModifier -= Time.deltaTime / 3f;
			transform.localScale = new Vector3(1f, 1f, 1f) * scaleModifier;
		}
	}
}
