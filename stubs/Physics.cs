// Stand-in of the Unity engine (not the engine itself): a plain physics of rigidbodies and box
// colliders. Bodies move by their velocities with no gravity and no collision response; colliders
// that start to overlap get trigger or collision events; rays find the nearest collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public RigidbodyConstraints constraints;
		public Vector3 position => transform.position;

		public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;

		internal void Step(float dt)
		{
			if ((constraints & RigidbodyConstraints.FreezePosition) != 0) velocity = Vector3.zero;
			else if (velocity.magnitude > 0) transform.position += velocity * dt;
			if ((constraints & RigidbodyConstraints.FreezeRotation) != 0) angularVelocity = Vector3.zero;
			else if (angularVelocity.magnitude > 0)
				transform.rotation = (Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation).normalized;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center, size = Vector3.one;

		/// <summary>The world box that holds the collider.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 min = transform.TransformPoint(center), max = min;
				for (int i = 0; i < 8; i++)
				{
					var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					Vector3 p = transform.TransformPoint(center + Vector3.Scale(size, corner));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds { center = (min + max) / 2, size = max - min };
			}
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
				return null;
			}
		}
	}

	public class BoxCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			var all = new List<Collider>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy && g.GetComponent<Collider>() is Collider c && c.enabled) all.Add(c);
			return all;
		}

		/// <summary>Finds the nearest collider along the ray within the distance, skipping colliders that hold the ray's start.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders())
			{
				// The ray is tested against the world axis-aligned box around the collider, so a
				// rotated box is also hit in the empty space at its corners, whereas Unity tests
				// the box's own shape.
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f)
					{
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = -1;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && (hit.collider == null || near < hit.distance))
					hit = new RaycastHit { collider = c, point = origin + d * near, distance = near };
			}
			return hit.collider != null;
		}

		/// <summary>Moves the bodies, then sends OnTriggerEnter (when either is a trigger) or
		/// OnCollisionEnter to both sides of each pair that starts to overlap.</summary>
		internal static void Step()
		{
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.activeInHierarchy && g.GetComponent<Rigidbody>() is Rigidbody body) body.Step(Time.fixedDeltaTime);
			List<Collider> all = Colliders();
			var boxes = all.ConvertAll(c => c.bounds);
			var moving = all.ConvertAll(c => c.attachedRigidbody != null);
			var now = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((moving[i] || moving[j]) && boxes[i].Intersects(boxes[j]))
						now.Add((all[i], all[j]));
			var started = now.FindAll(p => !contacts.Contains(p));
			contacts.Clear();
			contacts.UnionWith(now);
			foreach (var (a, b) in started)
			{
				Touch(a, b);
				Touch(b, a);
			}
		}

		static void Touch(Collider self, Collider other)
		{
			bool trigger = self.isTrigger || other.isTrigger;
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour b && b.awoken)
					Engine.Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { gameObject = other.gameObject });
		}
	}
}
