/*
 * Stretches the GUI texture's pixel inset to the current screen height and width whenever the
 * component is enabled.
 */
using UnityEngine;

public class StunOverlay : MonoBehaviour 
{
	public void OnEnable () {
		Rect tempRect = GetComponent<GUITexture>().pixelInset;
		tempRect.height = Screen.height;
		GetComponent<GUITexture>().pixelInset = tempRect;
		Rect tempRect2 = GetComponent<GUITexture>().pixelInset;
		tempRect2.width = Screen.width;
		GetComponent<GUITexture>().pixelInset = tempRect2;
	}
}
