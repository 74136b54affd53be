/*
 * Counts delay down by frame time and destroys the object once it drops below zero, so a delay of
 * 1 lasts about one second.
 */
using UnityEngine;

public class WFX_Demo_DeleteAfterDelay : MonoBehaviour
{
	public float delay = 1;
	
	private void Update()
	{
		delay -= Time.deltaTime;
		if (delay < 0)
			Destroy (gameObject);
	}
}
