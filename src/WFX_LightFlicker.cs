/*
 * Switches the light on or off, then counts frame time until time seconds have passed before
 * switching again. Because the check happens once per frame, slow frames make a phase last longer.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Light))]
public class WFX_LightFlicker : MonoBehaviour
{
	public float time = 0.05f;
	private float timer;
	
	private void Start ()
	{
		timer = time;
		StartCoroutine ("Flicker");
	}

	private IEnumerator Flicker ()
	{
		while (true) 
		{
			light.enabled = !light.enabled;
			do
			{
				timer -= Time.deltaTime;
				yield return null;
			}
			while (timer > 0);
			timer = time;
		}
	}
}
