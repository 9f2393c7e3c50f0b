// Stand-in for the Unity engine's physics, not Unity itself: colliders are spheres that can be
// found and hit by rays; bodies and wheels hold what is set on them and nothing is simulated.
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// The colliders that reach into the sphere, in the order they were created.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Host.Live<SphereCollider>().Where(s => Vector3.Distance(position, s.transform.position) <= radius + s.radius).ToArray();
		}

		// The nearest collider along the ray within maxDistance; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (SphereCollider s in Host.Live<SphereCollider>())
			{
				Vector3 toCentre = s.transform.position - origin;
				float along = Vector3.Dot(toCentre, d);
				float inside = s.radius * s.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
				if (toCentre.magnitude <= s.radius || along < 0 || inside < 0)
					continue;
				float distance = along - System.MathF.Sqrt(inside);
				if (distance <= maxDistance && (hitInfo.collider == null || distance < Vector3.Distance(origin, hitInfo.point)))
				{
					hitInfo.point = origin + d * distance;
					hitInfo.collider = s;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
	}

	public class WheelCollider : Component
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;

		// The wheel's transform turned by its steer angle.
		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.position;
			quat = transform.rotation * Quaternion.AngleAxis(steerAngle, new Vector3(0, 1, 0));
		}
	}
}
