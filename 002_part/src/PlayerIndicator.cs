/*
 * Keeps a name label, with a down-arrow marker and a drop shadow, pinned above a hero on screen.
 * Init links the indicator and hero both ways, caches two heights from the hero's indicator
 * points, activates the object and places it once. LateUpdate then repositions it every frame
 * after movement. Reposition picks a height, projects that world point to the screen and moves the
 * texture, the text and the shadow to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIndicator : MonoBehaviour
{
	public Hero hero;
	public GUITexture texture;
	public float origYOffset;
	public float origYOffsetNonMelee;
	public GUIText text;
	public GUIText textShadow;

	public Color green;
	public Color red;
	public Color blue;
	public Color pink;
	public Color purple;
	public Color turquoise;
	public Color orange;
	public Color yellow;

	public Color textGreen;
	public Color textRed;
	public Color textBlue;
	public Color textPink;
	public Color textPurple;
	public Color textTurquoise;
	public Color textOrange;
	public Color textYellow;

	public void SetName(string newName)
	{
		// The marker goes on a second line at size 14, and the shadow copies the finished string
		// so both always show the same text.
		text.text = newName + "\n<size=14>▼</size>";
		textShadow.text = text.text;
	}

	public void Init(Hero newHero)
	{
		hero = newHero;
		hero.playerIndicator = this;
		// Init has to run before LateUpdate, because Reposition reads hero and these cached
		// heights.
		origYOffset = hero.player.indicatorPoint.transform.localPosition.y;
		origYOffsetNonMelee = hero.player.indicatorPointNonMelee.transform.localPosition.y;

		// Line spacing below 1 pulls the arrow closer to the name.
		text.lineSpacing = 0.75f;
		textShadow.lineSpacing = 0.75f;

		gameObject.SetActive(true);
		Reposition();
	}

	public void LateUpdate()
	{
		Reposition();
	}

	public void Reposition()
	{
		// The melee height applies only while the hero is alive and has an Axe or Katana equipped;
		// a dead hero or any other item uses the non-melee height.
		float yOffset = hero.isAlive && (hero.inventory.equippedItem.gameObject.GetComponent<Axe>() != null ||
		                                 hero.inventory.equippedItem.gameObject.GetComponent<Katana>() != null)
			? origYOffset
			: origYOffsetNonMelee;

		Vector3 posOnScreen = Camera.main.WorldToScreenPoint(hero.transform.position + (Vector3) new Vector2(0, yOffset));

		Rect pixInset = texture.pixelInset;
		// Centres the texture on the point: at screen x 300 with width 20, the inset x is 290, and
		// its bottom edge sits at the point's height.
		pixInset.x = posOnScreen.x - pixInset.width * 0.5f;
		pixInset.y = posOnScreen.y;
		texture.pixelInset = pixInset;

		Vector2 offset = text.pixelOffset;
		offset.x = posOnScreen.x;
		offset.y = posOnScreen.y;
		text.pixelOffset = offset;

		Vector2 shadowOffset = textShadow.pixelOffset;
		// The shadow sits one pixel right of the text and one pixel below it.
		shadowOffset.x = text.pixelOffset.x + 1;
		shadowOffset.y = text.pixelOffset.y - 1;
		textShadow.pixelOffset = shadowOffset;
	}
}
