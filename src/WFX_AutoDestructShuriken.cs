/*
 * After each enable, checks every half second whether the particle system, including its children,
 * has finished. It then deactivates or destroys the object and stops checking.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (ParticleSystem))]
public class WFX_AutoDestructShuriken : MonoBehaviour 
{
	public bool OnlyDeactivate;

	private void OnEnable()
	{
		StartCoroutine ("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			if(!this.particleSystem.IsAlive(true))
			{
				if (OnlyDeactivate) 
				{
					this.gameObject.SetActive(false);
				}
				else
					GameObject.Destroy(this.gameObject);
				break;
			}
		}
	}
}
