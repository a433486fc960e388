/*
 * Full-screen GUI texture that appears at 0.2 alpha when Enable is called. It then fades by 0.2
 * alpha per second, so it deactivates itself after about one second.
 */
using UnityEngine;

public class BloodOverlay : MonoBehaviour 
{
	public GUITexture thisGuiTexture;

	public void Enable () {
		Color tempColor = thisGuiTexture.color;
		tempColor.a = 0.2f;
		thisGuiTexture.color = tempColor;

		Rect tempRect = thisGuiTexture.pixelInset;
		tempRect.height = Screen.height;
		tempRect.width = Screen.width;
		thisGuiTexture.pixelInset = tempRect;

		gameObject.SetActive (true);
	}

	public void Update () {
		Color tempColor = thisGuiTexture.color;
		tempColor.a -= 0.2f * Time.deltaTime;
		thisGuiTexture.color = tempColor;
		if (thisGuiTexture.color.a <= 0) {
			gameObject.SetActive (false);
		}
	}
}
