// Stand-in for UnityEngine.Renderer and SpriteRenderer (Unity engine, not available here).
namespace UnityEngine
{
	// Nothing is drawn. The world bounds are a unit square scaled by the transform, and the
	// renderer counts as visible while it is on and those bounds touch an active camera's view.
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), 0f));
			}
		}

		public bool isVisible
		{
			get { return enabled && gameObject.activeInHierarchy && Camera.AnyViewTouches(bounds); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
}
