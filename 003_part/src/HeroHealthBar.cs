/*
 * Lays out a screen-space health bar and its background with GUITexture pixel insets, sized from
 * the screen width when Start calls Resize.
 */
using UnityEngine;

public class HeroHealthBar : MonoBehaviour
{
	public float maxPixelWidth;
	public Color green;
	public Color red;
	public GUITexture background;

	public HeroHealthBar(){}
	public void Start()
	{
		Resize();
	}

	public void Resize()
	{
		GUITexture gUITexture = GetComponent<GUITexture>();
		Rect pixelInset = gUITexture.pixelInset;
		// The bar's full width is a quarter of the screen, e.g. 320 pixels on a 1280-wide screen,
		// and is kept in maxPixelWidth.
		pixelInset.width = ((float)Screen.width / 4f);
		gUITexture.pixelInset = pixelInset;

		maxPixelWidth = gUITexture.pixelInset.width;

		pixelInset = gUITexture.pixelInset;
		pixelInset.x = 10f;
		pixelInset.height = 16f;
		// Puts the bar 10 pixels in from the left and at y = -16 - 10 = -26.
		pixelInset.y = -pixelInset.height - pixelInset.x;
		gUITexture.pixelInset = pixelInset;

		background.pixelInset = gUITexture.pixelInset;
		Rect backgroundInset = background.pixelInset;
		backgroundInset.width = maxPixelWidth;
		background.pixelInset = backgroundInset;
	}
}
