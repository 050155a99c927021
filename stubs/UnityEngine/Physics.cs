// Stand-in for UnityEngine.Camera, the colliders and Physics.Raycast: the camera maths from its
// transform and the screen size, and a ray cast against colliders taken as boxes of their transforms.
// Only the members that the scripts, the other stand-ins or the host call.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;

		/// <summary>The active camera named "Main Camera".</summary>
		public static Camera main
		{
			get
			{
				// A camera is found by the object's name here, unlike Unity, which looks for the
				// camera tagged MainCamera.
				foreach (GameObject go in Host.SceneObjects())
					if (go.name == "Main Camera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		private float aspect { get { return (float)Screen.width / Screen.height; } }
		private float halfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = halfHeight(local.z);
			return new Vector3((local.x / (hh * aspect) * 0.5f + 0.5f) * Screen.width, (local.y / hh * 0.5f + 0.5f) * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float hh = halfHeight(s.z);
			Vector3 local = new Vector3((s.x / Screen.width * 2f - 1f) * hh * aspect, (s.y / Screen.height * 2f - 1f) * hh, s.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), transform.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1f)) - transform.position);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		internal virtual Vector3 boxCenter { get { return Vector3.zero; } }
		internal virtual Vector3 boxSize { get { return Vector3.one; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 boxCenter { get { return center; } }
		internal override Vector3 boxSize { get { return size; } }
	}
	/// <summary>
	/// A mesh collider is hit as a unit box of its transform here, unlike Unity, which tests the
	/// ray against its mesh.
	/// </summary>
	public class MeshCollider : Collider { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		/// <summary>The nearest enabled box or mesh collider of an active object that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Host.SceneObjects().Where(g => g.activeInHierarchy))
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled) continue;
					Transform t = c.transform;
					Quaternion inv = Quaternion.Inverse(t.rotation);
					Vector3 half = Vector3.Scale(t.lossyScale, c.boxSize) * 0.5f;
					Vector3 o = inv * (ray.origin - t.TransformPoint(c.boxCenter));
					Vector3 d = inv * ray.direction;
					float near = float.NegativeInfinity, far = float.PositiveInfinity;
					bool miss = false;
					for (int i = 0; i < 3 && !miss; i++)
					{
						float h = System.Math.Abs(half[i]);
						if (System.Math.Abs(d[i]) < 1e-8f) { if (o[i] < -h || o[i] > h) miss = true; continue; }
						float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
						near = System.Math.Max(near, System.Math.Min(t1, t2));
						far = System.Math.Min(far, System.Math.Max(t1, t2));
					}
					if (miss || near > far || far < 0f) continue;
					// A ray that starts inside a box hits it at distance 0 here, unlike Unity,
					// where a raycast does not detect a collider that holds its origin.
					float dist = System.Math.Max(near, 0f);
					if (dist <= best)
					{
						best = dist; found = true;
						hitInfo = new RaycastHit { collider = c, distance = dist, point = ray.GetPoint(dist) };
					}
				}
			return found;
		}
	}
}
