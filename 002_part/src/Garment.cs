using UnityEngine;

/// <summary>
/// Wearable gear (outfits, pants, hats). Equipping moves it onto the hero in its worn pose,
/// registers it with the hero's equipment and hides the garment of the same kind it replaces.
/// </summary>
[System.Serializable]
public class Garment : MonoBehaviour
{
	public string textID;
	public Vector3 wornLocalPosition;
	public Vector3 wornLocalEulers;
	public Vector3 wornLocalScale = new Vector3(1f, 1f, 1f);

	public void Equip(Hero hero)
	{
		Outfit outfit = this as Outfit;
		Hat hat = this as Hat;
		// Hats ride on the neck so they follow head tilts; other garments sit on the body.
		transform.parent = (hat != null) ? hero.neck.transform : hero.transform;
		transform.localPosition = wornLocalPosition;
		transform.localEulerAngles = wornLocalEulers;
		transform.localScale = wornLocalScale;
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sortingLayerName = "PathDwellers1";
		spriteRenderer.sortingOrder = 0;

		if (outfit != null)
		{
			if (hero.outfit != null && hero.outfit != outfit)
				hero.outfit.gameObject.SetActive(false);
			hero.outfit = outfit;
			hero.rightSleeve.sprite = outfit.sleeve;
			if (!hero.em.outfits.Contains(outfit))
				hero.em.outfits.Add(outfit);
		}
		else if (hat != null)
		{
			if (hero.hat != null && hero.hat != hat)
				hero.hat.gameObject.SetActive(false);
			hero.hat = hat;
			if (!hero.em.hats.Contains(hat))
				hero.em.hats.Add(hat);
		}

		if (!gameObject.activeSelf)
			gameObject.SetActive(true);

		// Outfit and hat attributes count toward the hero's gear totals.
		hero.passives.UpdateGearAmounts();
	}
}
