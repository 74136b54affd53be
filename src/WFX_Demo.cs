/*
 * Spawns a copy of the assigned effect object and returns that copy.
 */
using UnityEngine;

public class WFX_Demo : MonoBehaviour
{
	public GameObject effect;

	public GameObject spawnParticle()
	{
		return Instantiate(effect) as GameObject;
	}
}
