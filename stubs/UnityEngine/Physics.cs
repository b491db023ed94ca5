// Stand-in for the Unity engine (UnityEngine): physics queries over sphere colliders.
// Each collider is a sphere of its radius around its transform's position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders()
		{
			foreach (Behaviour b in Host.behaviours.ToArray())
				if (b is Collider c && c.isActiveAndEnabled) yield return c;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
				if (Vector3.Distance(position, c.transform.position) <= radius + c.radius) found.Add(c);
			return found.ToArray();
		}

		// The nearest collider hit; a ray that starts inside a collider does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders())
			{
				Vector3 l = c.transform.position - origin;
				float r2 = c.radius * c.radius;
				if (Vector3.Dot(l, l) <= r2) continue;
				float along = Vector3.Dot(l, d);
				float off2 = Vector3.Dot(l, l) - along * along;
				if (off2 > r2) continue;
				float t = along - (float)Math.Sqrt(r2 - off2);
				if (t < 0 || t > maxDistance || hitInfo.collider != null && t >= hitInfo.distance) continue;
				hitInfo.collider = c;
				hitInfo.distance = t;
			}
			return hitInfo.collider != null;
		}
	}
}
