// Stand-in for Unity's rendering parts, which are not rebuilt: they hold their values. A camera turns
// screen points into rays; a particle system is alive while looping or until its duration has passed.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera current;
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public static Camera mainCamera { get { return main; } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			float h = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
			Vector3 direction = new Vector3((2 * (position.x - r.x) / r.width - 1) * h * r.width / r.height, (2 * (position.y - r.y) / r.height - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public class Light : Behaviour
	{
	}

	public class Renderer : Component
	{
	}

	public class ParticleSystemRenderer : Renderer
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		internal override Object Clone()
		{
			return new Mesh { vertices = points };
		}
	}

	public class ParticleSystem : Component
	{
		float startTime;
		public float duration = 5;
		public bool loop = true;

		internal override void Activate()
		{
			startTime = Time.time;
		}

		public bool IsAlive(bool withChildren)
		{
			return loop || Time.time < startTime + duration;
		}
	}
}
