// Stand-in of the Unity engine (not Unity itself): camera, colliders, rigidbody and raycasts, with
// only the members that the game's files call. Nothing is simulated: the host or a test sets what
// the physics engine would report (rpm, collisions).
namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	// Looks along +z with one world unit to a screen pixel.
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint (Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
		public Ray ScreenPointToRay (Vector3 position) { return new Ray (position, new Vector3 (0, 0, 1)); }
	}

	// A box of size round the object's position; the host sets size.
	public class Collider : Behaviour
	{
		public Vector3 size;
	}

	// A wheel has no box: rays pass it by.
	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm, radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public RigidbodyInterpolation interpolation;
		public Vector3 centerOfMass;
		public bool isKinematic;
		public float mass = 1;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct WheelHit { }

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// The nearest enabled box of an active object that the ray passes through.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
				{
					if (!(c is Collider box) || box is WheelCollider || !box.enabled || !go.activeInHierarchy) continue;
					float near = 0, far = float.MaxValue;
					for (int axis = 0; axis < 3; axis++)
					{
						float from = ray.origin [axis], step = ray.direction [axis];
						float low = go.transform.position [axis] - box.size [axis] / 2, high = low + box.size [axis];
						if (step == 0)
						{
							if (from < low || from > high) far = -1;
							continue;
						}
						float a = (low - from) / step, b = (high - from) / step;
						near = System.Math.Max (near, System.Math.Min (a, b));
						far = System.Math.Min (far, System.Math.Max (a, b));
					}
					if (near <= far && near < hitInfo.distance)
						hitInfo = new RaycastHit { collider = box, distance = near };
				}
			return hitInfo.collider != null;
		}
	}
}
