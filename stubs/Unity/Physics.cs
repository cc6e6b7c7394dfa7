// Stand-in for Unity's physics queries and components. Raycast and Linecast test enabled box
// colliders on active objects as oriented boxes (center and size through the collider's
// transform, scale included), honour the layer mask and the distance, and never hit a box the ray
// starts inside. Rigidbody and WheelCollider only keep their values; no physics is simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal override void CopyStateFrom(Component original)
		{
			Collider c = (Collider)original;
			enabled = c.enabled;
			isTrigger = c.isTrigger;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override void CopyStateFrom(Component original)
		{
			base.CopyStateFrom(original);
			BoxCollider b = (BoxCollider)original;
			center = b.center;
			size = b.size;
		}

		/// <summary>The world axis-aligned box around the oriented box.</summary>
		internal Bounds WorldBounds()
		{
			Vector3 half = size * 0.5f;
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 hi = -lo;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
				Vector3 p = transform.TransformPoint(corner);
				lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
				hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}

	/// <summary>Never takes part in raycasts or triggers.</summary>
	public class WheelCollider : Collider
	{
		public float motorTorque { get; set; }
		public float steerAngle { get; set; }

		internal override void CopyStateFrom(Component original)
		{
			base.CopyStateFrom(original);
			WheelCollider w = (WheelCollider)original;
			motorTorque = w.motorTorque;
			steerAngle = w.steerAngle;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }

		/// <summary>The forces asked for, in order (nothing moves because of them).</summary>
		internal readonly List<(Vector3 force, Vector3 position)> forces = new List<(Vector3, Vector3)>();

		public void AddForceAtPosition(Vector3 force, Vector3 position) => forces.Add((force, position));

		internal override void CopyStateFrom(Component original)
		{
			Rigidbody r = (Rigidbody)original;
			centerOfMass = r.centerOfMass;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		/// <summary>The world normal of the face hit.</summary>
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public struct LayerMask
	{
		public int value { get; set; }

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics
	{
		/// <summary>Every layer but 2 ("Ignore Raycast"), for the overloads without a mask.</summary>
		const int DefaultLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Cast(origin, direction, maxDistance, DefaultLayers, out _);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Cast(origin, direction, maxDistance, DefaultLayers, out hitInfo);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(origin, direction, maxDistance, layerMask, out hitInfo);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(ray.origin, ray.direction, maxDistance, layerMask, out hitInfo);

		/// <summary>The first collider on the segment from start to end.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Linecast(start, end, out hitInfo, DefaultLayers);

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 along = end - start;
			return Cast(start, along, along.magnitude, layerMask, out hitInfo);
		}

		/// <summary>The nearest hit of the ray (direction made length 1) within maxDistance.</summary>
		static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit nearest)
		{
			nearest = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			bool any = false;
			foreach (Component c in Engine.components)
			{
				BoxCollider box = c as BoxCollider;
				if (box == null || box.destroyed || !box.enabled || !box.gameObject.activeInHierarchy)
					continue;
				if ((layerMask & (1 << box.gameObject.layer)) == 0)
					continue;
				RaycastHit hit;
				if (HitBox(box, origin, dir, out hit) && hit.distance <= maxDistance && (!any || hit.distance < nearest.distance))
				{
					nearest = hit;
					any = true;
				}
			}
			return any;
		}

		/// <summary>
		/// Slab test in the box's own space, where the oriented box is axis-aligned. The ray
		/// parameter is the same in both spaces, so it is the world distance.
		/// </summary>
		static bool HitBox(BoxCollider box, Vector3 origin, Vector3 dir, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Transform t = box.transform;
			Vector3 o = t.InverseTransformPoint(origin);
			Vector3 d = t.InverseTransformVector(dir);
			Vector3 lo = box.center - box.size * 0.5f;
			Vector3 hi = box.center + box.size * 0.5f;

			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int enterAxis = -1;
			float enterSign = 0;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = Get(o, axis), da = Get(d, axis), la = Get(lo, axis), ha = Get(hi, axis);
				if (Math.Abs(da) < 1e-12f)
				{
					if (oa < la || oa > ha)
						return false;
					continue;
				}
				float t1 = (la - oa) / da, t2 = (ha - oa) / da;
				// Entering through the low face when moving up the axis, else the high face.
				float sign = da > 0 ? -1 : 1;
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > enter)
				{
					enter = t1;
					enterAxis = axis;
					enterSign = sign;
				}
				exit = Math.Min(exit, t2);
			}
			// A ray starting inside (enter < 0), missing, or with the box behind it hits nothing.
			if (enterAxis < 0 || enter > exit || enter < 0)
				return false;

			Vector3 localNormal = new Vector3(enterAxis == 0 ? enterSign : 0, enterAxis == 1 ? enterSign : 0, enterAxis == 2 ? enterSign : 0);
			// Normals go to world space by the inverse transpose of the box's linear map.
			Vector3 worldNormal = new Vector3(
				Vector3.Dot(localNormal, t.InverseTransformVector(Vector3.right)),
				Vector3.Dot(localNormal, t.InverseTransformVector(Vector3.up)),
				Vector3.Dot(localNormal, t.InverseTransformVector(Vector3.forward)));

			hit.point = origin + dir * enter;
			hit.normal = worldNormal.normalized;
			hit.distance = enter;
			hit.collider = box;
			return true;
		}

		static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
	}
}
