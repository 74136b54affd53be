// Stand-in for Unity's physics: rigidbodies move by their velocity, overlapping box colliders on
// different bodies get OnCollisionStay, and rays hit box colliders' axis-aligned bounds.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}

	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null)
						return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Bounds b = bounds;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (d == 0)
				{
					if (o < b.min[i] || o > b.max[i])
						return false;
					continue;
				}
				float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > near)
				{
					near = t1;
					axis = i;
				}
				far = System.Math.Min(far, t2);
			}
			if (near > far || near < 0 || near > maxDistance)
				return false;
			Vector3 normal = Vector3.zero;
			normal[axis] = -System.Math.Sign(ray.direction[axis]);
			hitInfo = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, normal = normal, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			// The size is scaled but not grown for rotation, so a turned box keeps its unturned
			// extents, whereas Unity's Collider.bounds is the world-aligned box that encloses the
			// rotated collider.
			get { return new Bounds(transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, center), Vector3.Scale(transform.lossyScale, size)); }
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Intersects(Bounds other)
		{
			for (int i = 0; i < 3; i++)
				if (min[i] > other.max[i] || other.min[i] > max[i])
					return false;
			return true;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public class Collision
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				RaycastHit hit;
				if (c.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		internal static void Step()
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				body.position += body.velocity * Time.deltaTime;
			List<Collider> colliders = new List<Collider>(Object.FindObjectsOfType<Collider>());
			// Unlike Unity, touching a collider that has no Rigidbody sends no message here.
			colliders.RemoveAll(c => c.attachedRigidbody == null);
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Rigidbody a = colliders[i].attachedRigidbody, b = colliders[j].attachedRigidbody;
					if (a != b && colliders[i].bounds.Intersects(colliders[j].bounds))
					{
						Engine.Send(a.gameObject, "OnCollisionStay", new Collision { collider = colliders[j] }, false);
						Engine.Send(b.gameObject, "OnCollisionStay", new Collision { collider = colliders[i] }, false);
					}
				}
			}
		}
	}
}
