/*
 * On a click, casts the mouse ray against this object's collider only. It then places a demo
 * particle at the hit point, with its forward axis along the surface normal.
 */
using UnityEngine;

public class WFX_Demo_Wall : MonoBehaviour 
{
	public WFX_Demo demo;
	
	private void OnMouseDown ()
	{
		var hit = new RaycastHit ();
		
		if (collider.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 9999.0f))
		{
			GameObject particleEf = demo.spawnParticle ();
			particleEf.transform.position = hit.point;
			particleEf.transform.rotation = Quaternion.FromToRotation (Vector3.forward, hit.normal);
		}
	}
}
