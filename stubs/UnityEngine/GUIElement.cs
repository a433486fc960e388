// Stand-in for UnityEngine.GUIElement, GUIText, GUITexture, TextAnchor and TextAlignment (Unity engine, not available here).
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight
	}

	public enum TextAlignment
	{
		Left
	}

	// Nothing is drawn. Placement follows the legacy GUI: the transform's x/y are viewport
	// fractions of the screen, and the element's pixel values are added to that point.
	public abstract class GUIElement : Behaviour
	{
		public abstract Rect GetScreenRect();

		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}

		internal Vector2 ScreenAnchor
		{
			get { return new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height); }
		}
	}

	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public Vector2 pixelOffset { get; set; }
		public Color color { get; set; } = Color.white;
		public float lineSpacing { get; set; } = 1f;
		public int fontSize { get; set; }
		public Font font { get; set; }
		public Material material { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }

		// No font metrics here: a character is taken as half the font size wide and a line as
		// the font size times the line spacing tall (size 0 means the default of 16). Rich text
		// tags take no room.
		public override Rect GetScreenRect()
		{
			float size = fontSize > 0 ? fontSize : 16;
			string[] lines = Regex.Replace(text ?? "", "<[^>]*>", "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = System.Math.Max(longest, line.Length);
			float width = longest * size * 0.5f;
			float height = lines.Length * size * lineSpacing;
			int column = (int)anchor % 3;
			int row = (int)anchor / 3;
			Vector2 point = ScreenAnchor + pixelOffset;
			return new Rect(point.x - width * column / 2f, point.y - height * (2 - row) / 2f, width, height);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		// The transform's x/y scale is a fraction of the screen size centred on the anchor point;
		// the pixel inset is added to it (most elements use a zero scale and size by inset alone).
		public override Rect GetScreenRect()
		{
			Vector3 scale = transform.localScale;
			float scaledWidth = scale.x * Screen.width;
			float scaledHeight = scale.y * Screen.height;
			Vector2 point = ScreenAnchor;
			return new Rect(point.x - scaledWidth / 2f + pixelInset.x, point.y - scaledHeight / 2f + pixelInset.y, scaledWidth + pixelInset.width, scaledHeight + pixelInset.height);
		}
	}
}
