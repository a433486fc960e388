// Stand-in for UnityEngine.UI (Graphic, MaskableGraphic, Text, Image) and EventSystems.UIBehaviour (Unity UI, not available here).
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	// Nothing is drawn; values are kept.
	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;

		// The RectTransform's own rect, taking the size from sizeDelta and a centred pivot.
		public Rect GetPixelAdjustedRect()
		{
			RectTransform rectTransform = transform as RectTransform;
			Vector2 size = rectTransform != null ? rectTransform.sizeDelta : Vector2.zero;
			return new Rect(-size.x / 2f, -size.y / 2f, size.x, size.y);
		}
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public float lineSpacing { get; set; } = 1f;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}
}
