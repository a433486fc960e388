/*
 * Builds and places a bordered tooltip made of GUIText lines. Create splits text into paragraphs,
 * hides the old paragraph objects and instantiates one per paragraph from paragraphPrefab. It then
 * stacks the paragraphs downward under the title and sizes the background to the widest line and
 * the summed heights plus a 10 px border. Last, it fits the four border textures around the
 * background. UpdateTooltipText finds the tagged tooltip, sets its title, text and parent, and
 * rebuilds it. Update keeps the box centred above the parent's parent's collider.
 */
using UnityEngine;
using System.Collections.Generic; // need for lists

public class Tooltip : MonoBehaviour {
	
	public GameObject parent;
    public GUIText title;
	public string text;
	public GUITexture background;

	public GUITexture borderTop;
	public GUITexture borderBottom;
	public GUITexture borderLeft;
	public GUITexture borderRight;

	// Use this for initialization
	void Start () {
		Create();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( parent != null )
		{
			// The parent's parent must carry a BoxCollider2D. The tracked point is the top centre
			// of that collider (offset plus half its height), taken to world space and then to
			// screen pixels.
			BoxCollider2D boxCollider2D = parent.transform.parent.gameObject.GetComponent<BoxCollider2D>();
			
			Vector3 hudPosition = Camera.main.WorldToScreenPoint( parent.transform.parent.TransformPoint( boxCollider2D.offset + new Vector2( 0, boxCollider2D.size.y / 2 ) ) );
			
			Rect outerDimensions = background.pixelInset;
			
			Vector3 newPosition = transform.position;
			// GUI elements use 0–1 screen coordinates, hence the division. Background height is
			// negative, so subtracting it raises the box. For example, a hud y of 300 and a height
			// of −80 give (300 + 80 + 10) / Screen.height, which leaves the box's bottom 10 px
			// above the collider.
			newPosition.x = (hudPosition.x - (outerDimensions.width / 2)) / Screen.width;
			newPosition.y = (hudPosition.y - outerDimensions.height + 10f) / Screen.height;
			transform.position = newPosition;
		}
	}
	
	public void Create()
	{
		Vector2 nextPixelOffset = Vector2.zero;
		
		int paragraphSpacing = 3;
		int border = 10;
		
		int totalWidth = 0;
		int totalHeight = 0;
		
		Rect titleScreenRect = title.GetScreenRect();
		totalHeight += (int)titleScreenRect.height;
		totalWidth = (int)titleScreenRect.width;
		
		GUIText previousParagraph = null;
		// Each '¸' in text starts a new paragraph, and text with none yields a single paragraph.
		string[] allParagraphs = text.Split('¸');
		
		// Remove the old text objects
		foreach( GUIText thisParagraph in paragraphs )
		{
			// Old lines are hidden at once and given a DestroyGameObject component rather than
			// destroyed here, then dropped from the list.
			thisParagraph.gameObject.AddComponent<DestroyGameObject>();
			thisParagraph.enabled = false;
		}
		paragraphs.Clear();
		
		// Create new text objects
		foreach( string thisParagraph in allParagraphs )
		{
			GameObject thisGameObject = Instantiate(paragraphPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			thisGameObject.transform.parent = this.transform;
			thisGameObject.transform.localPosition = new Vector3(0, 0, 402);
			
			GUIText thisText = thisGameObject.GetComponent<GUIText>();
			thisText.text = thisParagraph;
			
			paragraphs.Add(thisText);
		}
		
		
		// Go through each paragraph, worked out our height, and reposition it.
		foreach( GUIText thisParagraph in paragraphs )
		{
			if( thisParagraph != null )
			{
				if( previousParagraph == null )
				{
					titleScreenRect = title.GetScreenRect();
					
					nextPixelOffset = thisParagraph.pixelOffset;
					// The first paragraph sits the title's height plus 3 px below the origin, and
					// each later one sits its predecessor's height plus 3 px lower. With a title
					// of 20 px and a first line of 15 px, the offsets are −23 and then −41.
					nextPixelOffset.y = -titleScreenRect.height - paragraphSpacing;
					thisParagraph.pixelOffset = nextPixelOffset;
				}
				else
				{
					Rect previousParagraphScreenRect = previousParagraph.GetScreenRect();
					
					nextPixelOffset = thisParagraph.pixelOffset;
					nextPixelOffset.y = previousParagraph.pixelOffset.y - previousParagraphScreenRect.height - paragraphSpacing;
					thisParagraph.pixelOffset = nextPixelOffset;
				}
				
				// add up our heights and widths... remember our spacing.
				Rect thisScreenRect = thisParagraph.GetScreenRect();
				// totalHeight sums the title plus every paragraph with its 3 px gap. The gap after
				// the last paragraph is removed below, and totalWidth keeps the widest line.
				totalHeight += (int)(thisScreenRect.height + paragraphSpacing);
				
				if( thisScreenRect.width > totalWidth )
				{
					totalWidth = (int)thisScreenRect.width;
				}
				
				// define our next previousParagraph, for the next loop
				previousParagraph = thisParagraph;
			}
		}
		
		// Take off the last paragraph's spacing
		totalHeight -= paragraphSpacing;
		
		Rect backgroundPixelInset = background.pixelInset;
		backgroundPixelInset.y = 0;
		backgroundPixelInset.x = 0;
		// The negative height makes the background hang downward from its origin. A totalHeight of
		// 60 gives −80, and the width is the widest line plus 20.
		backgroundPixelInset.height = -(totalHeight) - (border * 2);
		backgroundPixelInset.width = totalWidth + (border * 2);
		background.pixelInset = backgroundPixelInset;
		
		
		
		Vector2 titleNextPixelOffset = title.pixelOffset;
		// The title and every paragraph are shifted 10 px right and 10 px down, which places them
		// inside the border margin.
		titleNextPixelOffset.y = -border;
		titleNextPixelOffset.x = border;
		title.pixelOffset = titleNextPixelOffset;
		
		
		// Position our paragraph lines based on our border.
		foreach( GUIText thisParagraph in paragraphs )
		{
			if( thisParagraph != null )
			{
				nextPixelOffset = thisParagraph.pixelOffset;
				nextPixelOffset.y = nextPixelOffset.y - border;
				nextPixelOffset.x = border;
				
				thisParagraph.pixelOffset = nextPixelOffset;
			}
		}



		int borderThickness = 3;
		
		Rect thisPixelInset;
		
		thisPixelInset = borderTop.pixelInset;
		// The top and bottom borders are 3 px wider than the background, so they run across the
		// right border's column, which starts at x = background width.
		thisPixelInset.width = background.pixelInset.width + borderThickness;
		borderTop.pixelInset = thisPixelInset;

		thisPixelInset = borderBottom.pixelInset;
		thisPixelInset.width = background.pixelInset.width + borderThickness;
		borderBottom.pixelInset = thisPixelInset;

		thisPixelInset = borderLeft.pixelInset;
		thisPixelInset.height = background.pixelInset.height;
		borderLeft.pixelInset = thisPixelInset;
		
		thisPixelInset = borderRight.pixelInset;
		thisPixelInset.height = background.pixelInset.height;
		borderRight.pixelInset = thisPixelInset;
		
		thisPixelInset = borderTop.pixelInset;
		thisPixelInset.y = -borderThickness;
		thisPixelInset.x = 0;
		borderTop.pixelInset = thisPixelInset;
		
		thisPixelInset = borderLeft.pixelInset;
		thisPixelInset.y = 0;
		thisPixelInset.x = -borderThickness;
		borderLeft.pixelInset = thisPixelInset;
		
		thisPixelInset = borderRight.pixelInset;
		thisPixelInset.y = 0;
		thisPixelInset.x = background.pixelInset.width;
		borderRight.pixelInset = thisPixelInset;
		
		thisPixelInset = borderBottom.pixelInset;
		// The bottom border sits one pixel below the background's lower edge: a height of −80 puts
		// it at y = −81.
		thisPixelInset.y = background.pixelInset.height - 1;
		thisPixelInset.x = 0;
		borderBottom.pixelInset = thisPixelInset;
	}
	
	public static void UpdateTooltipText(string title, string sentences, GameObject newParent)
	{
		// Requires an active object tagged Tooltip that carries a Tooltip component. Create runs
		// again immediately, so the new text is laid out at once.
		Tooltip currentTooltip = GameObject.FindGameObjectWithTag("Tooltip").GetComponent<Tooltip>();
		currentTooltip.title.text = title;
		currentTooltip.text = sentences;
		currentTooltip.parent = newParent;
		
		currentTooltip.Create();
	}

    public GameObject paragraphPrefab;
    public List<GUIText> paragraphs = new List<GUIText>();
}
