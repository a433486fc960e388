/*
 * Places four edge textures as a frame 2 pixels outside the background of the current category's
 * selected item; with no selection, the edges stay where they were.
 */
using UnityEngine;

public class MassiveGuiPanelItemSelector : MonoBehaviour
{
	public MassiveGuiPanelLeft panel;
	public GUITexture top;
	public GUITexture right;
	public GUITexture bottom;
	public GUITexture left;
	
	public void UpdatePosition ()
	{
		int offset = 2;
		MassiveGuiPanelItem selectedItem = panel.massiveGui.currentCategory.selectedItem;
		if (selectedItem != null)
		{
			Rect rect = top.pixelInset;
			rect.x = selectedItem.background.pixelInset.x - offset;
			rect.y = selectedItem.background.pixelInset.y + selectedItem.background.pixelInset.height + offset;
			rect.width = selectedItem.background.pixelInset.width + (offset * 2);
			top.pixelInset = rect;
			
			rect = right.pixelInset;
			rect.x = selectedItem.background.pixelInset.x + selectedItem.background.pixelInset.width + offset;
			rect.y = selectedItem.background.pixelInset.y - offset;
			// Side edges span the item height plus 2 pixels above and below and one more, so a 40
			// pixel item gives 45; the left edge copies these values.
			rect.height = selectedItem.background.pixelInset.height + (offset * 2) + 1;
			right.pixelInset = rect;
			
			rect = bottom.pixelInset;
			rect.x = top.pixelInset.x;
			rect.y = selectedItem.background.pixelInset.y - offset;
			rect.width = top.pixelInset.width;
			bottom.pixelInset = rect;
			
			rect = left.pixelInset;
			rect.x = selectedItem.background.pixelInset.x - offset;
			rect.y = right.pixelInset.y;
			rect.height = right.pixelInset.height;
			left.pixelInset = rect;
		}
	}
}
