// Stand-in for Unity's physics: box colliders only, axis-aligned whatever the rotation; rays and
// sphere casts against them, and the collision and trigger messages when two boxes begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;
		internal abstract void Box(out Vector3 min, out Vector3 max);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		// Center and size are scaled by the object's scale; the center turns with the object.
		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.localScale;
			Vector3 c = transform.position + (center == Vector3.zero ? Vector3.zero : transform.rotation * Vector3.Scale(center, scale));
			Vector3 half = Vector3.Scale(size, scale) / 2;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = c - half;
			max = c + half;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) =>
			SphereCast(origin, 0, direction, out hit, distance);
		public static bool Raycast(Ray ray, float distance) => SphereCast(ray.origin, 0, ray.direction, out _, distance);
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance) =>
			Hits(ray.origin, ray.direction, radius, distance).ToArray();

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = default;
			foreach (RaycastHit h in Hits(origin, direction, radius, distance))
				if (hit.collider == null || h.distance < hit.distance)
					hit = h;
			return hit.collider != null;
		}

		// Every active box, grown by the radius, that the ray enters within the distance; a box that
		// already holds the origin is not hit.
		static IEnumerable<RaycastHit> Hits(Vector3 origin, Vector3 direction, float radius, float distance)
		{
			Vector3 d = direction.normalized, grow = Vector3.one * radius;
			foreach (Collider c in Engine.All<Collider>())
			{
				c.Box(out Vector3 min, out Vector3 max);
				min -= grow;
				max += grow;
				float enter = 0, exit = distance;
				bool inside = true;
				for (int k = 0; k < 3; k++)
				{
					inside &= origin[k] > min[k] && origin[k] < max[k];
					if (Math.Abs(d[k]) < 1e-6f)
					{
						if (origin[k] < min[k] || origin[k] > max[k])
							exit = -1;
						continue;
					}
					float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (!inside && enter <= exit)
					yield return new RaycastHit { distance = enter, collider = c };
			}
		}

		// Sends OnCollisionEnter to both objects of each pair of boxes that began to overlap since the
		// last frame, or OnTriggerEnter where either box is a trigger.
		internal static void Contacts()
		{
			var boxes = Engine.All<Collider>().Select(c => { c.Box(out Vector3 min, out Vector3 max); return (c, min, max); }).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var (a, b) = (boxes[i], boxes[j]);
					if (a.c.gameObject == b.c.gameObject || !(a.min.x < b.max.x && b.min.x < a.max.x
						&& a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z))
						continue;
					now.Add((a.c, b.c));
					if (touching.Contains((a.c, b.c)))
						continue;
					if (a.c.isTrigger || b.c.isTrigger)
					{
						Engine.Send(a.c.gameObject, "OnTriggerEnter", b.c);
						Engine.Send(b.c.gameObject, "OnTriggerEnter", a.c);
					}
					else
					{
						Engine.Send(a.c.gameObject, "OnCollisionEnter", new Collision { collider = b.c });
						Engine.Send(b.c.gameObject, "OnCollisionEnter", new Collision { collider = a.c });
					}
				}
			touching = now;
		}
	}
}
