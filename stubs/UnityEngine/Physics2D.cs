// Stand-in for UnityEngine.Physics2D, RaycastHit2D and Physics (Unity engine, not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	// Nothing is simulated here: the overlap queries find the scene's active, enabled colliders on
	// a layer in the mask whose shape meets the point, circle or area; raycasts and casts find nothing.
	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>
		/// No query in this stub reads this, so trigger colliders are found even when it is false;
		/// Unity leaves them out then.
		/// </summary>
		public static bool queriesHitTriggers { get; set; } = true;

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return new RaycastHit2D();
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			return 0;
		}

		public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			return 0;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			return new RaycastHit2D();
		}

		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
		{
			return new RaycastHit2D[0];
		}

		public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask = DefaultRaycastLayers)
		{
			return 0;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return OverlapCircle(point, 0f, layerMask);
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			List<Collider2D> found = Overlapping(layerMask, c => c.Meets(point, radius));
			return found.Count > 0 ? found[0] : null;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			return Overlapping(layerMask, c => c.Meets(point, radius)).ToArray();
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
		{
			return Fill(Overlapping(layerMask, c => c.Meets(point, radius)), results);
		}

		public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask)
		{
			Vector2 min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
			return Fill(Overlapping(layerMask, c => c.Meets(min, max)), results);
		}

		static List<Collider2D> Overlapping(int layerMask, Func<Collider2D, bool> meets)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
				if (collider.enabled && (layerMask & (1 << collider.gameObject.layer)) != 0 && meets(collider)) found.Add(collider);
			return found;
		}

		// The NonAlloc forms fill the given array up to its length and return the count.
		static int Fill(List<Collider2D> found, Collider2D[] results)
		{
			int count = Math.Min(found.Count, results.Length);
			found.CopyTo(0, results, 0, count);
			return count;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
	}
}
