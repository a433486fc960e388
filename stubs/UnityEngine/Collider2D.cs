// Stand-in for UnityEngine.Collider2D and its shapes, Collision2D, PhysicsMaterial2D and HingeJoint2D (Unity engine, not available here).
namespace UnityEngine
{
	public class PhysicsMaterial2D : Object
	{
	}

	// Shapes and world bounds are plain maths on the transform (axis-aligned, rotation ignored);
	// the Physics2D overlap queries ask them, but nothing collides, since no physics step runs.
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }

		// Whether the shape meets a circle (a point is one of radius 0); a shape without maths meets nothing.
		internal virtual bool Meets(Vector2 center, float radius)
		{
			return false;
		}

		// Whether the shape meets the axis-aligned area from min to max.
		internal virtual bool Meets(Vector2 min, Vector2 max)
		{
			return false;
		}

		internal static Vector2 Closest(Vector2 point, Vector2 min, Vector2 max)
		{
			return new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.TransformPoint(offset), new Vector3(size.x * Mathf.Abs(scale.x), size.y * Mathf.Abs(scale.y), 0f));
			}
		}

		public bool OverlapPoint(Vector2 point)
		{
			return enabled && Meets(point, 0f);
		}

		internal override bool Meets(Vector2 center, float radius)
		{
			Bounds b = bounds;
			return Vector2.Distance(center, Closest(center, b.min, b.max)) <= radius;
		}

		internal override bool Meets(Vector2 min, Vector2 max)
		{
			Bounds b = bounds;
			return b.min.x <= max.x && b.max.x >= min.x && b.min.y <= max.y && b.max.y >= min.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		float worldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
			}
		}

		public Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(offset), new Vector3(worldRadius * 2f, worldRadius * 2f, 0f)); }
		}

		public bool OverlapPoint(Vector2 point)
		{
			return enabled && Meets(point, 0f);
		}

		internal override bool Meets(Vector2 center, float radius)
		{
			return Vector2.Distance(center, transform.TransformPoint(offset)) <= worldRadius + radius;
		}

		internal override bool Meets(Vector2 min, Vector2 max)
		{
			Vector2 center = transform.TransformPoint(offset);
			return Vector2.Distance(center, Closest(center, min, max)) <= worldRadius;
		}
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	// What the engine hands to OnCollisionEnter2D/Stay2D: the other object's collider.
	public class Collision2D
	{
		public Collider2D collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public class Joint2D : Behaviour
	{
	}

	public class AnchoredJoint2D : Joint2D
	{
	}

	public class HingeJoint2D : AnchoredJoint2D
	{
	}
}
