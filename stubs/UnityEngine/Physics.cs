// A plain stand-in for the Unity engine: box colliders, rigidbodies and the physics step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	// A box of size centred on its transform.
	public class Collider : Component
	{
		public Vector3 size = new(1, 1, 1);
		public bool isTrigger;
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
			velocity += force / mass * (mode == ForceMode.Force ? Time.deltaTime : 1);

		// Pushes away from the centre, lifted by the modifier, falling off to nothing at radius.
		public void AddExplosionForce(float force, Vector3 centre, float radius, float upwardsModifier)
		{
			var away = transform.position - centre;
			AddForce((away + Vector3.up * upwardsModifier).normalized * force * Math.Max(0, 1 - away.magnitude / radius));
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> contacts = new();

		// The nearest collider along the ray, not one that holds the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			var unit = direction.normalized;
			foreach (var box in Engine.All<Collider>())
			{
				float near = 0, far = float.MaxValue;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= origin[i] >= box.min[i] && origin[i] <= box.max[i];
					float t1 = (box.min[i] - origin[i]) / unit[i], t2 = (box.max[i] - origin[i]) / unit[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near <= maxDistance)
				{
					maxDistance = near;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 centre, float radius) => Engine.All<Collider>().Where(box =>
		{
			var nearest = new Vector3(Math.Clamp(centre.x, box.min.x, box.max.x), Math.Clamp(centre.y, box.min.y, box.max.y), Math.Clamp(centre.z, box.min.z, box.max.z));
			return (nearest - centre).magnitude <= radius;
		}).ToArray();

		static bool Overlap(Collider a, Collider b)
		{
			for (int i = 0; i < 3; i++)
				if (a.min[i] >= b.max[i] || b.min[i] >= a.max[i])
					return false;
			return true;
		}

		internal static void Step()
		{
			var colliders = Engine.All<Collider>();
			foreach (var body in Engine.All<Rigidbody>())
			{
				if (body.useGravity)
					body.velocity += Vector3.down * 9.81f * Time.deltaTime;
				var t = body.transform;
				t.position += body.velocity * Time.deltaTime;
				var own = body.GetComponent<Collider>();
				// Only a falling solid body is stopped, and only by setting it on top of a static
				// solid collider; sideways and upward overlaps go unresolved, unlike Unity's
				// collisions.
				if (body.velocity.y < 0 && own != null && !own.isTrigger)
					foreach (var ground in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null && Overlap(own, c)))
					{
						t.position = new Vector3(t.position.x, ground.max.y + own.size.y / 2, t.position.z);
						body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
					}
			}
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in colliders)
				foreach (var b in colliders)
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a, b) && now.Add((a, b)) && !contacts.Contains((a, b)))
						a.gameObject.SendMessage("OnTriggerEnter", b);
			contacts = now;
		}
	}
}
