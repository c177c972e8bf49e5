// Stand-in for the Unity engine's physics (UnityEngine): box raycasts and box overlaps only; nothing
// is moved by forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance);
		}

		/// <summary>The nearest box the ray enters within the distance; boxes it starts inside are skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			hitInfo = default(RaycastHit);
			foreach (var box in Boxes())
			{
				Vector3 min, max;
				Bounds(box, out min, out max);
				if (Overlap(origin, origin, min, max)) continue;
				float near = 0, far = distance;
				for (int axis = 0; axis < 3; axis++)
				{
					if (direction[axis] == 0)
					{
						if (origin[axis] < min[axis] || origin[axis] > max[axis]) far = -1;
						continue;
					}
					float a = (min[axis] - origin[axis]) / direction[axis], b = (max[axis] - origin[axis]) / direction[axis];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near > far) continue;
				distance = near;
				hitInfo = new RaycastHit { collider = box, point = origin + direction * near };
			}
			return hitInfo.collider;
		}

		internal static List<BoxCollider> Boxes()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
		}

		internal static bool Touching(BoxCollider a, BoxCollider b)
		{
			Vector3 minA, maxA, minB, maxB;
			Bounds(a, out minA, out maxA);
			Bounds(b, out minB, out maxB);
			return Overlap(minA, maxA, minB, maxB);
		}

		static bool Overlap(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB)
		{
			for (int axis = 0; axis < 3; axis++)
				if (maxA[axis] <= minB[axis] || minA[axis] >= maxB[axis]) return false;
			return true;
		}

		static void Bounds(Collider box, out Vector3 min, out Vector3 max)
		{
			// Only the object's own position and local scale count, unlike Unity, which also
			// applies the parents' scale and rotation and the collider's size and center.
			Vector3 centre = box.transform.position, scale = box.transform.localScale;
			var half = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)) * 0.5f;
			min = centre - half;
			max = centre + half;
		}
	}
}
