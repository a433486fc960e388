/*
 * Every frame, sets the RectTransform's width to the summed pixel-adjusted widths of innerGraphics
 * plus padding.x on each side, leaving the height unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewCanvasImageResizer : MonoBehaviour {
    public RectTransform rectTransform;
    public List<MaskableGraphic> innerGraphics;
    public Vector2 padding;

    private void UpdateSizes () {
        float xSize = 0f;
        float ySize = 0f;
        foreach (MaskableGraphic graphic in innerGraphics) {
            Rect rect = graphic.GetPixelAdjustedRect();
            xSize += rect.width;
            ySize += rect.height;
        }

        Vector2 sizeDelta = rectTransform.sizeDelta;
        // For example, graphics 40 and 60 pixels wide with padding.x of 5 give a width of 110. An
        // empty list leaves just the doubled padding.
        sizeDelta.x = xSize + padding.x*2f;
        rectTransform.sizeDelta = sizeDelta;
    }

	// Update is called once per frame
	void Update () {
        UpdateSizes();
	}
}
