/*
 * On Awake, gives the object a random rotation, drawing each Euler angle between min and max. The
 * defaults spin it only around y, from 0 to 360 degrees.
 */
using UnityEngine;

public class WFX_Demo_RandomDir : MonoBehaviour
{
	public Vector3 min = new Vector3 (0, 0, 0);
	public Vector3 max = new Vector3 (0, 360, 0);
	
	private void Awake () 
	{
		transform.eulerAngles = new Vector3 (Random.Range (min.x, max.x), Random.Range (min.y, max.y), Random.Range (min.z, max.z));
	}
}
