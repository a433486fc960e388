/*
 * Awake collapses the canvas bar to zero width. SetBarSize only calls Hide, which hides the
 * generating text, the bar and this object.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour
{
	
	public RoomCreator roomCreator;
	
	public GUITexture bar;
	
	public RectTransform canvasBar;
	
	public bool useCanvas;
	
	public void Awake()
	{
		Vector3 temp = canvasBar.localScale;
		temp.x = 0f;
		canvasBar.localScale = temp;
	}
	
	public void SetBarSize()
	{
		Hide();
	}
	
	public void Hide()
	{
		GeneratingNewDungeon.HideText();
			
		canvasBar.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
	
	
	
	
}
