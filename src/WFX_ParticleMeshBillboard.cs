/*
 * Turns a particle mesh to face the camera. Awake clones the renderer's mesh and stores its
 * original vertices. Before each render, those stored vertices are rotated to the camera's
 * orientation, the object's own rotation is undone, and the result is written back into the clone.
 */
using UnityEngine;

[RequireComponent (typeof (ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour 
{
	private Mesh mesh;
	private Vector3[] vertices;
	private Vector3[] rvertices;
	
	private void Awake () 
	{
		// Instantiate makes a copy of the mesh, so editing vertices here leaves the renderer's
		// original mesh asset untouched.
		mesh = ((Mesh)Instantiate (GetComponent <ParticleSystemRenderer>().mesh));
		GetComponent <ParticleSystemRenderer>().mesh = mesh;
		vertices = new Vector3[mesh.vertices.Length];
		for (int i = 0; i < vertices.Length; i++)
			vertices[i] = mesh.vertices[i];
		rvertices = new Vector3[vertices.Length];
	}

	private void OnWillRenderObject ()
	{
		// Nothing is done if there is no mesh or no camera is currently rendering.
		if (mesh == null || Camera.current == null)
			return;
		
		Quaternion cam_rot = Quaternion.LookRotation (Camera.current.transform.forward, Camera.current.transform.up);
		Quaternion part_rot = Quaternion.Inverse (transform.rotation);

		for (int i = 0; i < rvertices.Length; i++) 
		{
			// The camera rotation is applied first and the object's inverse rotation second. When
			// the transform's rotation is applied at render time, the two cancel and the mesh ends
			// up aligned with the camera. Starting from the stored vertices each time keeps
			// rotations from piling up.
			rvertices[i] = cam_rot * vertices[i];
			rvertices[i] = part_rot * rvertices[i];
		}
		mesh.vertices = rvertices;
	}
}
