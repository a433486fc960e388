/*
 * Shows a timed pop-up above the player HUD avatar. SetText fills the text through the base class,
 * Reposition places the panel and fits its four border strips around the background, and a
 * scheduled Hide turns it off after three seconds. SetBorderColor recolors both these borders and
 * those of the HUD's interaction text, so the two panels share one border color.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerHudItemPopUp : HeroEquipmentText
{
	public PlayerHud playerHud;
	public GUITexture triangle;
	public GUITexture borderTop;
	public GUITexture borderBottom;
	public GUITexture borderLeft;
	public GUITexture borderRight;

	public void SetBorderColor(Color c)
	{
		this.borderTop.color = c;
		this.borderBottom.color = c;
		this.borderLeft.color = c;
		this.borderRight.color = c;

		playerHud.interactionText.borderTop.color = c;
		playerHud.interactionText.borderBottom.color = c;
		playerHud.interactionText.borderLeft.color = c;
		playerHud.interactionText.borderRight.color = c;
	}

	public override bool SetText(string newTitleText, Color newTitleColor, int newStars, string newDescription, GameObject correspondingGameObject, Hero hero)
	{
		// Dropping any pending Hide first means a new message restarts the three-second timer
		// instead of being hidden early by the previous one.
		CancelInvoke ();
		base.SetText (newTitleText, newTitleColor, newStars, newDescription, correspondingGameObject, hero);
		
		Reposition ();

		triangle.gameObject.SetActive (false);
		gameObject.SetActive (true);
			
		Invoke ("Hide", 3f);
		
		// Returns false whatever the base call returned.
		return false;
	}

	public void Reposition()
	{
		Rect avatarRect = playerHud.avatar.GetScreenRect();
		Rect backgroundRect = playerHud.background.GetScreenRect();
		
		// When the interaction text is shown, the pop-up is lifted by that text's height plus 6
		// pixels so the two do not overlap.
		float spacing = playerHud.interactionText.gameObject.activeSelf ? playerHud.interactionText.background.pixelInset.height + 6f : 0f;
		
		Vector3 pos = transform.position;
		// Pixel values are divided by screen size because the transform position is in 0..1 screen
		// units; e.g. a background left edge of 100 on a 1000-pixel screen gives x = 91/1000 =
		// 0.091.
		pos.x = (backgroundRect.xMin - 9f) / Screen.width;
		pos.y = (avatarRect.yMax + 4f + spacing + 5f + 14f + Mathf.Abs (background.pixelInset.height)) / Screen.height;
		transform.position = pos;
		
		Rect border = borderTop.pixelInset;
		border.y = background.pixelInset.y;
		border.x = background.pixelInset.x;
		border.width = background.pixelInset.width;
		borderTop.pixelInset = border;
		
		border = borderLeft.pixelInset;
		// Side borders start one pixel up and are two pixels shorter, so they fit between the top
		// and bottom strips without overlapping them.
		border.y = background.pixelInset.y + 1;
		border.x = background.pixelInset.x - 1;
		border.height = background.pixelInset.height - 2;
		borderLeft.pixelInset = border;
		
		border = borderRight.pixelInset;
		border.y = background.pixelInset.y + 1;
		border.x = background.pixelInset.x + background.pixelInset.width;
		border.height = background.pixelInset.height - 2;
		borderRight.pixelInset = border;
		
		border = borderBottom.pixelInset;
		border.x = background.pixelInset.x;
		border.y = background.pixelInset.y + background.pixelInset.height - 1;
		border.width = background.pixelInset.width;
		borderBottom.pixelInset = border;
	}

	public void Hide()
	{
		CancelInvoke();
		gameObject.SetActive(false);
	}
}
