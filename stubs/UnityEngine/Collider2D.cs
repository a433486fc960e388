// Stand-in for UnityEngine.Collider2D and its shapes, Collision2D, PhysicsMaterial2D and HingeJoint2D (Unity engine, not available here).
namespace UnityEngine
{
	public class PhysicsMaterial2D : Object
	{
	}

	// Shapes and world bounds are plain maths on the transform (axis-aligned, rotation ignored);
	// nothing collides, since no physics step runs.
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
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
			Bounds b = bounds;
			return enabled && point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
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
			return enabled && Vector2.Distance(point, transform.TransformPoint(offset)) <= worldRadius;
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
