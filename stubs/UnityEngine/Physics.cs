// Stand-in for the Unity engine's physics (UnityEngine), written for this project from the callers
// in src/: colliders are plain boxes and spheres, bodies fall and rest on what is under them and stop
// at what they run into sideways, and triggers report the colliders they start to overlap.
// Approximate where the scripts do not care.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only two modes, with Impulse as 0; Unity's enum has Force = 0, Impulse = 1, VelocityChange =
	/// 2 and Acceleration = 5.
	/// </summary>
	public enum ForceMode
	{
		Impulse,
		VelocityChange
	}

	/// <summary>
	/// Has no Above flag, so a move is never reported as blocked overhead; Unity's enum also has
	/// Above = 2.
	/// </summary>
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Below = 4
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask p_mask)
		{
			return p_mask.value;
		}

		public static implicit operator LayerMask(int p_value)
		{
			LayerMask mask;
			mask.value = p_value;
			return mask;
		}
	}

	public class PhysicMaterial : Object
	{
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		/// <summary>
		/// Always the collider's own transform; Unity gives the transform of the attached rigidbody
		/// when the collider has one.
		/// </summary>
		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	#region Colliders
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		/// <summary>The world box the collider fills.</summary>
		internal virtual void Bounds(out Vector3 p_min, out Vector3 p_max)
		{
			Vector3 c = transform.TransformPoint(center);
			p_min = c;
			p_max = c;
		}

		protected void BoxBounds(Vector3 p_size, out Vector3 p_min, out Vector3 p_max)
		{
			p_min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			p_max = -p_min;
			for(int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(p_size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 world = transform.TransformPoint(corner);
				p_min = Vector3.Min(p_min, world);
				p_max = Vector3.Max(p_max, world);
			}
		}

		internal bool Live
		{
			get { return enabled && !_destroyed && gameObject._active && !gameObject._prefab; }
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if(body != null)
						return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 p_min, out Vector3 p_max)
		{
			BoxBounds(size, out p_min, out p_max);
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override void Bounds(out Vector3 p_min, out Vector3 p_max)
		{
			// The sphere is treated as its bounding cube, so rays and overlaps also hit the cube's
			// corners, which a Unity sphere collider does not fill.
			BoxBounds(Vector3.one * radius * 2, out p_min, out p_max);
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;

		internal override void Bounds(out Vector3 p_min, out Vector3 p_max)
		{
			// The capsule is always an upright box along local Y; Unity's capsule has a direction
			// setting and rounded ends.
			BoxBounds(new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2), out p_min, out p_max);
		}
	}

	public class CharacterController : CapsuleCollider
	{
		/// <summary>
		/// Plain writable fields here; in Unity collisionFlags and isGrounded are read-only
		/// properties.
		/// </summary>
		public CollisionFlags collisionFlags;
		public bool isGrounded;

		/// <summary>Moves, and stops on the non-trigger collider under the feet.</summary>
		public CollisionFlags Move(Vector3 p_motion)
		{
			collisionFlags = CollisionFlags.None;
			// Only the ground below and the sideways stops of Physics.Settle act: there is no
			// slope limit, step offset or skin width as in Unity's controller.
			transform.position = Physics.Settle(this, transform.position, p_motion, ref collisionFlags);
			isGrounded = (collisionFlags & CollisionFlags.Below) != 0;
			return collisionFlags;
		}
	}
	#endregion

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		/// <summary>
		/// Stored but never read: bodies here never rotate, so this flag changes nothing.
		/// </summary>
		public bool freezeRotation;
		public bool detectCollisions = true;
		internal Collider _contact;

		public void AddForce(Vector3 p_force, ForceMode p_mode)
		{
			// A body of unit mass: an impulse and a velocity change move it alike.
			velocity += p_force;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		private static readonly HashSet<long> _touching = new HashSet<long>();

		#region Queries
		public static bool Raycast(Vector3 p_origin, Vector3 p_direction, float p_distance, int p_layerMask)
		{
			RaycastHit hit;
			return Raycast(p_origin, p_direction, out hit, p_distance, p_layerMask);
		}

		/// <summary>
		/// Overloads without a mask pass -1, every layer; Unity's default mask leaves out the
		/// Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Vector3 p_origin, Vector3 p_direction, out RaycastHit p_hit, float p_distance)
		{
			return Raycast(p_origin, p_direction, out p_hit, p_distance, -1);
		}

		public static bool Raycast(Ray p_ray, out RaycastHit p_hit, float p_distance)
		{
			return Raycast(p_ray.origin, p_ray.direction, out p_hit, p_distance, -1);
		}

		public static bool Raycast(Ray p_ray, out RaycastHit p_hit, float p_distance, int p_layerMask)
		{
			return Raycast(p_ray.origin, p_ray.direction, out p_hit, p_distance, p_layerMask);
		}

		/// <summary>The nearest collider the ray enters within the distance, on the masked layers.</summary>
		public static bool Raycast(Vector3 p_origin, Vector3 p_direction, out RaycastHit p_hit, float p_distance, int p_layerMask)
		{
			return Cast(p_origin, p_direction, out p_hit, p_distance, p_layerMask, null, true);
		}

		/// <summary>
		/// Tests the sphere against each collider's world box rather than its true shape, and
		/// includes triggers and every layer.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 p_position, float p_radius)
		{
			List<Collider> found = new List<Collider>();
			foreach(Collider collider in Colliders())
			{
				Vector3 min, max;
				collider.Bounds(out min, out max);
				Vector3 closest = Vector3.Max(min, Vector3.Min(max, p_position));
				if((closest - p_position).sqrMagnitude <= p_radius * p_radius)
					found.Add(collider);
			}
			return found.ToArray();
		}
		#endregion

		private static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach(Collider collider in Object.FindObjectsOfType(typeof(Collider)))
			{
				if(collider.Live)
					found.Add(collider);
			}
			return found;
		}

		private static bool Cast(Vector3 p_origin, Vector3 p_direction, out RaycastHit p_hit, float p_distance, int p_layerMask, Collider p_ignore, bool p_triggers)
		{
			p_hit = new RaycastHit();
			Vector3 direction = p_direction.normalized;
			float nearest = p_distance;
			bool found = false;
			foreach(Collider collider in Colliders())
			{
				if(collider == p_ignore || ((1 << collider.gameObject.layer) & p_layerMask) == 0 || (!p_triggers && collider.isTrigger))
					continue;
				Vector3 min, max;
				collider.Bounds(out min, out max);
				float enter;
				Vector3 normal;
				if(RayBox(p_origin, direction, min, max, out enter, out normal) && enter <= nearest)
				{
					nearest = enter;
					found = true;
					p_hit.collider = collider;
					p_hit.distance = enter;
					p_hit.point = p_origin + direction * enter;
					p_hit.normal = normal;
				}
			}
			return found;
		}

		// A ray that starts inside a box does not hit it, as in Unity.
		private static bool RayBox(Vector3 p_origin, Vector3 p_direction, Vector3 p_min, Vector3 p_max, out float p_enter, out Vector3 p_normal)
		{
			p_enter = float.MinValue;
			float exit = float.MaxValue;
			p_normal = Vector3.zero;
			for(int axis = 0; axis < 3; axis++)
			{
				if(Mathf.Abs(p_direction[axis]) < 1e-8f)
				{
					if(p_origin[axis] < p_min[axis] || p_origin[axis] > p_max[axis])
						return false;
					continue;
				}
				float t1 = (p_min[axis] - p_origin[axis]) / p_direction[axis];
				float t2 = (p_max[axis] - p_origin[axis]) / p_direction[axis];
				float sign = -1;
				if(t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
					sign = 1;
				}
				if(t1 > p_enter)
				{
					p_enter = t1;
					p_normal = Vector3.zero;
					p_normal[axis] = sign;
				}
				exit = Mathf.Min(exit, t2);
			}
			return p_enter >= 0 && p_enter <= exit;
		}

		/// <summary>Moves a collider by a motion; going down, it stops on the solid collider under it, and
		/// sideways it stops at the solid colliders it would run into (those it overlaps may move apart).</summary>
		internal static Vector3 Settle(Collider p_collider, Vector3 p_position, Vector3 p_motion, ref CollisionFlags p_flags)
		{
			Vector3 min, max;
			p_collider.Bounds(out min, out max);
			float bottom = min.y - p_position.y;
			Vector3 moved = p_position + p_motion;
			if(p_motion.y <= 0)
			{
				Vector3 feet = new Vector3(moved.x, p_position.y + bottom + 0.05f, moved.z);
				RaycastHit hit;
				if(Cast(feet, Vector3.down, out hit, 0.06f - p_motion.y, -1, p_collider, false))
				{
					moved.y = hit.point.y - bottom;
					p_flags |= CollisionFlags.Below;
				}
			}
			foreach(Collider other in Colliders())
			{
				if(p_collider.isTrigger || other.isTrigger || other == p_collider)
					continue;
				Vector3 normal;
				float before = Gap(p_collider, Vector3.zero, other, out normal);
				float after = Gap(p_collider, moved - p_position, other, out normal);
				if(after < 0 && after < before)
				{
					moved += normal * (Mathf.Min(before, 0) - after);
					p_flags |= CollisionFlags.Sides;
				}
			}
			return moved;
		}

		/// <summary>How far apart two colliders are in the ground plane, the first shifted by an offset
		/// (negative: how deep they overlap), and the way out for the first; apart if not level with each other.</summary>
		private static float Gap(Collider p_a, Vector3 p_offset, Collider p_b, out Vector3 p_normal)
		{
			Vector3 minA, maxA, minB, maxB;
			float radii = Footprint(p_a, p_offset, out minA, out maxA) + Footprint(p_b, Vector3.zero, out minB, out maxB);
			Vector3 gap = Vector3.Max(minA - maxB, minB - maxA);
			Vector3 away = minA + maxA - minB - maxB;
			p_normal = new Vector3(Mathf.Max(gap.x, 0) * Mathf.Sign(away.x), 0, Mathf.Max(gap.z, 0) * Mathf.Sign(away.z));
			if(minA.y + 0.05f >= maxB.y || minB.y + 0.05f >= maxA.y)
				return float.MaxValue;
			if(gap.x > 0 || gap.z > 0)
			{
				float distance = p_normal.magnitude;
				p_normal /= distance;
				return distance - radii;
			}
			// Overlapping footprints part along the shallower axis.
			p_normal = gap.x > gap.z ? new Vector3(Mathf.Sign(away.x), 0, 0) : new Vector3(0, 0, Mathf.Sign(away.z));
			return Mathf.Max(gap.x, gap.z) - radii;
		}

		/// <summary>The collider's world box shifted by an offset; a capsule's shrinks to its axis, and its radius is returned.</summary>
		private static float Footprint(Collider p_collider, Vector3 p_offset, out Vector3 p_min, out Vector3 p_max)
		{
			p_collider.Bounds(out p_min, out p_max);
			p_min += p_offset;
			p_max += p_offset;
			CapsuleCollider capsule = p_collider as CapsuleCollider;
			if(capsule == null)
				return 0;
			Vector3 axis = (p_min + p_max) * 0.5f;
			p_min = new Vector3(axis.x, p_min.y, axis.z);
			p_max = new Vector3(axis.x, p_max.y, axis.z);
			return capsule.radius;
		}

		/// <summary>One physics step: bodies fall and move, then triggers report new overlaps.</summary>
		internal static void Step()
		{
			float step = Time.deltaTime;
			foreach(Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				if(body.isKinematic || body.gameObject._prefab)
					continue;
				if(body.useGravity)
					body.velocity += gravity * step;
				Collider own = body.GetComponent<Collider>();
				CollisionFlags flags = CollisionFlags.None;
				Collider contact = null;
				if(own != null && own.Live && body.detectCollisions)
				{
					body.transform.position = Settle(own, body.transform.position, body.velocity * step, ref flags);
					if((flags & CollisionFlags.Below) != 0)
					{
						body.velocity.y = 0;
						RaycastHit hit;
						Cast(body.transform.position + Vector3.up * 0.05f, Vector3.down, out hit, 0.2f, -1, own, false);
						contact = hit.collider;
					}
				}
				else
				{
					body.transform.position += body.velocity * step;
				}
				if(contact != null && body._contact != contact)
				{
					Collision collision = new Collision();
					collision.collider = contact;
					// Only a landing on a solid collider below raises OnCollisionEnter, and only
					// on the body's own object; Unity reports contacts from any side to both
					// objects.
					Runtime.Send(body.gameObject, "OnCollisionEnter", collision);
				}
				body._contact = contact;
			}
			Triggers();
		}

		/// <summary>
		/// Only OnTriggerEnter is ever sent; Unity also sends OnTriggerStay and OnTriggerExit.
		/// </summary>
		private static void Triggers()
		{
			List<Collider> colliders = Colliders();
			HashSet<long> touching = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					if(!a.isTrigger && !b.isTrigger)
						continue;
					if(!Moves(a) && !Moves(b))
						continue;
					Vector3 minA, maxA, minB, maxB;
					a.Bounds(out minA, out maxA);
					b.Bounds(out minB, out maxB);
					if(minA.x > maxB.x || minB.x > maxA.x || minA.y > maxB.y || minB.y > maxA.y || minA.z > maxB.z || minB.z > maxA.z)
						continue;
					long key = Key(a, b);
					touching.Add(key);
					if(!_touching.Contains(key))
						entered.Add(new Collider[] { a, b });
				}
			}
			_touching.Clear();
			_touching.UnionWith(touching);
			foreach(Collider[] pair in entered)
			{
				if(pair[0].Live && pair[1].Live)
					Runtime.Send(pair[0].gameObject, "OnTriggerEnter", pair[1]);
				if(pair[0].Live && pair[1].Live)
					Runtime.Send(pair[1].gameObject, "OnTriggerEnter", pair[0]);
			}
		}

		// As in Unity, a pair reports only when one side moves as a body or a character.
		private static bool Moves(Collider p_collider)
		{
			Rigidbody body = p_collider.attachedRigidbody;
			return p_collider is CharacterController || (body != null && body.detectCollisions);
		}

		private static long Key(Collider p_a, Collider p_b)
		{
			return ((long)RuntimeId(p_a) << 32) | (uint)RuntimeId(p_b);
		}

		private static int RuntimeId(Object p_object)
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p_object);
		}
	}
}
