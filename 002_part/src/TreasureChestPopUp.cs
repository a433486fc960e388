/*
 * Shows the equipment pop-up above a treasure chest for a single frame at a time. SetText fills
 * the pop-up through the base class, places it over the chest lid in screen space, centres the
 * triangle under it and activates it. The next Update on the active object deactivates it again,
 * so a caller has to keep calling SetText to keep it visible.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TreasureChestPopUp : HeroEquipmentText
{
	
	public TreasureChest chest;	
	public GUITexture triangle;
	public bool lootIsAnUpgrade;
	
	public override bool SetText(string newTitleText, Color newTitleColor, int newStars, string newDescription, GameObject correspondingGameObject, Hero hero)
	{
		// The base class decides whether the loot is an upgrade. Its result is stored in the field
		// and also returned to the caller.
		lootIsAnUpgrade = base.SetText(newTitleText,newTitleColor,newStars,newDescription,correspondingGameObject,hero);

		Vector3 positionWorld = chest.transform.position;
		Vector2 positionScreen = Camera.main.WorldToScreenPoint(positionWorld);
		// Despite its name, this is the screen position of the top of the lid's bounds, taken at
		// the chest's x.
		Vector2 topLeftWorld = Camera.main.WorldToScreenPoint(new Vector2(chest.transform.position.x,chest.lid.bounds.max.y));
		
		Vector3 newPosition = transform.position;
		// The result is divided by the screen size because the legacy GUI element's transform
		// position is a 0–1 screen fraction. For example, a chest at screen x 500 with a 200 wide
		// background on a 1000 wide screen gives (500 − 10 − 100) / 1000 = 0.39.
		newPosition.x = (positionScreen.x - 10.0f - background.pixelInset.width*0.5f)/Screen.width;
		// The height is taken as an absolute value because the inset height may be negative.
		newPosition.y = (topLeftWorld.y + 10.0f + 5.0f + 14.0f + Mathf.Abs(background.pixelInset.height)) / Screen.height;
		transform.position = newPosition;
		
		Rect r = triangle.pixelInset;
		// Centres the triangle horizontally on the background and places it directly below the
		// background's bottom edge.
		r.x = background.pixelInset.x + background.pixelInset.width*0.5f - triangle.pixelInset.width*0.5f;
		r.y = background.pixelInset.y - Mathf.Abs(background.pixelInset.height) - triangle.pixelInset.height;
		triangle.pixelInset = r;
		
		gameObject.SetActive(true);
		
		return lootIsAnUpgrade;
	}

	public void Update()
	{
		gameObject.SetActive(false);
	}
	
}
