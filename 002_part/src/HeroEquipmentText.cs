/*
 * Fills and sizes an item pop-up made of a title, a star line, a description and an optional icon
 * over a background panel. SetText writes the texts. Only when a TreasureChestPopUp is on the same
 * object does it compare the offered item with what the hero holds through
 * GetBetterOrWorseIndicatorValue and append a green up or red down arrow. It then picks the icon,
 * shifts the texts right when an icon is shown, and sizes the background from the widest measured
 * text. OnEnable restores the alphas that HeroEquipmentTextFadeOut fades from.
 */
using UnityEngine;

public class HeroEquipmentText : MonoBehaviour
{
	public GUITexture background;
	public GUIText title;
	public GUIText stars;
	public GUIText description;
	public GUITexture icon;
	public Color starsColor;

	void Awake()
	{
		// Raises the three texts 2 pixels once; SetText later rewrites only their x offsets,
		// except for shrines, where the description's y is set outright to -45.
		this.description.pixelOffset = new Vector2(this.description.pixelOffset.x, this.description.pixelOffset.y + 2);
		this.stars.pixelOffset = new Vector2(this.stars.pixelOffset.x, this.stars.pixelOffset.y + 2);
		this.title.pixelOffset = new Vector2(this.title.pixelOffset.x, this.title.pixelOffset.y + 2);
	}
	
	public void OnEnable()
	{
		GUIText gt = this.GetComponent<GUIText>();
		Color fadeOutColor = gt.color;
		fadeOutColor.a = 1.0f;
		gt.color = fadeOutColor;

		Color c = this.background.color;
		c.a = 0.3922f;
		this.background.color = c;

		Color c2 = this.icon.color;
		c2.a = 0.5f;
		this.icon.color = c2;
	}
	
	/// <summary>
	/// Keeps highestPossessedInt as the running maximum of possessed values. It returns 1 if the
	/// offered item beats that maximum, -1 if it falls below, and the passed-in value on a tie.
	/// Example: highest 0, possessed 5, offered 7 gives highest 5 and returns 1; offered 5 returns
	/// the input.
	/// </summary>
	public static int GetBetterOrWorseIndicatorValue(int currentBetterOrWorseIndicatorValue, EquipmentAttributes possessedEA, EquipmentAttributes correspondingEA, ref int highestPossessedInt)
	{
		int correspondingItemsThresholdValue = correspondingEA.GetValueOfChosenItemComparisonEquipmentAttributeType();
		int possessedItemsThresholdValue = possessedEA.GetValueOfChosenItemComparisonEquipmentAttributeType();

		if(possessedItemsThresholdValue > highestPossessedInt)
		{
			highestPossessedInt = possessedItemsThresholdValue;
		}

		if(correspondingItemsThresholdValue > highestPossessedInt)
		{
			currentBetterOrWorseIndicatorValue = 1;
		}
		else if(correspondingItemsThresholdValue < highestPossessedInt)
		{
			currentBetterOrWorseIndicatorValue = -1;
		}

		return currentBetterOrWorseIndicatorValue;
	}

	public virtual bool SetText(
		string newTitleText, Color newTitleColor
		, int newStars, string newDescription
		, GameObject correspondingGameObject, Hero hero
		)
	{
		bool isComparableEquipment = false;
		
		this.title.text = newTitleText;
		this.title.color = newTitleColor;
		this.stars.text = string.Empty;

		if(newStars > 0)
		{
			for(int i = 0; i < newStars; ++i)
			{
				this.stars.text += "★";
			}

			int betterOrWorseIndicatorValue = 0;
			EquipmentAttributes hea = correspondingGameObject.GetComponent<EquipmentAttributes>();

			TreasureChestPopUp tcpu = this.GetComponent<TreasureChestPopUp>();
			if(tcpu != null)
			{
				int highestPossessedInt = 0;
				// Weapons compare against every inventory item with the offered object's tag.
				// highestPossessedInt carries across calls, so the last call compares against the
				// best of them, and passing 0 makes a tie neutral.
				if(correspondingGameObject.GetComponent<Weapon2>() != null)
				{
					bool thereIsAlreadyAnItemOfThisTypeInTheInventory = false;
					int numberOfThisTypePossessed = 0;
					for(int i = 0; i < hero.inventory.items.Count; ++i)
					{
						InventoryItem ii = hero.inventory.items[i];
						if(ii.gameObject.CompareTag(correspondingGameObject.tag))
						{
							++numberOfThisTypePossessed;
							
							thereIsAlreadyAnItemOfThisTypeInTheInventory = true;
							
							betterOrWorseIndicatorValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(0, ii.GetComponent<EquipmentAttributes>(), hea, ref highestPossessedInt);
						}
					}

					// Holding no weapon with this tag counts as an upgrade.
					if(!thereIsAlreadyAnItemOfThisTypeInTheInventory)
					{
						betterOrWorseIndicatorValue = 1;
					}
				}
				else if(correspondingGameObject.GetComponent<Shield>() != null)
				{
					// Shield and outfit read hero.shield and hero.outfit directly, so those must
					// exist; a missing hat instead counts as an upgrade.
					betterOrWorseIndicatorValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(betterOrWorseIndicatorValue, hero.shield.GetComponent<EquipmentAttributes>(), hea, ref highestPossessedInt);
				}
				else if(correspondingGameObject.GetComponent<Hat>() != null)
				{
					if(hero.hat == null)
					{
						betterOrWorseIndicatorValue = 1;
					}
					else
					{
						betterOrWorseIndicatorValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(betterOrWorseIndicatorValue, hero.hat.GetComponent<EquipmentAttributes>(), hea, ref highestPossessedInt);
					}
				}
				else if(correspondingGameObject.GetComponent<Outfit>() != null)
				{
					betterOrWorseIndicatorValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(betterOrWorseIndicatorValue, hero.outfit.GetComponent<EquipmentAttributes>(), hea, ref highestPossessedInt);
				}


				string fontSize;
				// Arrow glyphs use size 16 on Windows and macOS players and editors, and 14
				// elsewhere.
				if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
				{
					fontSize = "16";
				}
				else
				{
					fontSize = "14";
				}

				if(betterOrWorseIndicatorValue == 1)
				{
					this.stars.text += " " + "<size=" + fontSize + "><color=#00af08>" + "▲" + "</color></size>";
					// Only an upgrade makes SetText return true; a worse or equal item returns
					// false.
					isComparableEquipment = true;
				}
				else if(betterOrWorseIndicatorValue == -1)
				{
					this.stars.text += " " + "<size=" + fontSize + "><color=#b60000>" + "▼" + "</color></size>";
				}
			}

			this.stars.text += "<size=1></size>";
			
			this.stars.color = this.starsColor;
			this.stars.gameObject.SetActive(true);
		}
		else
		{
			this.stars.gameObject.SetActive(false);
		}

		// The icon is cleared first, so only a shrine stone or a MassiveGuiPanelItemVars icon set
		// below shows; the latter wins when both apply.
		this.icon.texture = null;
		
		if(newDescription != null && newDescription.Length > 0)
		{
			// With a description but no object, the description text and its active state are left
			// as they were.
			if(correspondingGameObject)
			{
				Consumable consumable = correspondingGameObject.GetComponent<Consumable>();
				Shrine s = correspondingGameObject.GetComponent<Shrine>();
				if(consumable != null)
				{
					// Consumables replace the star line with the bullet description in white, and
					// the quantity goes into the description; a treasure-chest pop-up always shows
					// 1.
					this.stars.text = "<size=14>• " + newDescription + "</size>";
					this.stars.color = Color.white;
					
					if(this.GetComponent<TreasureChestPopUp>() != null)
					{
						this.description.text = "• " + LanguageManager.GetString("Potion_Quantity_Colon") + " 1";
					}
					else
					{
						this.description.text = "• " + LanguageManager.GetString("Potion_Quantity_Colon") + " " + consumable.quantity;
					}

					this.stars.gameObject.SetActive(true);
				}
				else if(correspondingGameObject.GetComponent<MrBiggunsWeapon>() != null)
				{
					this.description.text = "+" + LanguageManager.GetString("MrBigguns_99Keys");
				}
                else if(s)
                {
					this.description.text = newDescription;

					Vector2 tempPixelOffset = this.description.pixelOffset;
                    tempPixelOffset.y = -45.0f;
					this.description.pixelOffset = tempPixelOffset;

					this.icon.texture = s.currentStone.popUpIconTexture;
				}
				else
				{
					this.description.text = newDescription;
				}
				this.description.gameObject.SetActive(true);
			}
		}
		else
		{
			this.description.text = string.Empty;
			this.description.gameObject.SetActive(false);
		}

		if(correspondingGameObject != null)
		{
			MassiveGuiPanelItemVars itemVars = correspondingGameObject.GetComponent<MassiveGuiPanelItemVars>();
			if(itemVars != null)
			{
				this.icon.texture = itemVars.iconTexture;
			}
		}

		// Texts start at x 61 beside an icon and at 20 without one.
		int xoffset = this.icon.texture != null ? 61 : 20;
		
		Vector2 tempPixelOffset2 = this.title.pixelOffset;
		tempPixelOffset2.x = xoffset;
		this.title.pixelOffset = tempPixelOffset2;

		Vector2 tempPixelOffset2Stars = this.stars.pixelOffset;
		tempPixelOffset2Stars.x = xoffset;
		this.stars.pixelOffset = tempPixelOffset2Stars;

		Vector2 tempPixelOffset3 = this.description.pixelOffset;
		tempPixelOffset3.x = xoffset;
		this.description.pixelOffset = tempPixelOffset3;

		
		
		Rect r1 = this.title.GetScreenRect();
		Rect r2 = this.stars.GetScreenRect();
		Rect r3In = this.description.GetScreenRect();

		// Example: title 120, stars 80 and description 150 pixels wide give a background width of
		// 171, or 212 with an icon.
		float largestRect = r1.width;
		if(r2.width > largestRect)
		{
			largestRect = r2.width;
		}
		if(r3In.width > largestRect)
		{
			largestRect = r3In.width;
		}

		Rect tempBackgroundPixelInset = this.background.pixelInset;
		tempBackgroundPixelInset.width = largestRect + 21.0f;
		this.background.pixelInset = tempBackgroundPixelInset;

		if(this.icon.texture != null)
		{
			Rect tempBackgroundPixelInset2 = this.background.pixelInset;
			tempBackgroundPixelInset2.width += 41.0f;
			this.background.pixelInset = tempBackgroundPixelInset2;

			Color iconColor = this.icon.color;
			iconColor.a = 0.5f;
			this.icon.color = iconColor;
		}

		if(newDescription != null && newDescription.Length > 0)
		{
			Rect tempBackgroundPixelInset2 = this.background.pixelInset;
			// Heights are negative. With a description, the height is the distance from the title
			// rect's yMax to the description rect's yMin plus 17; otherwise it is the title height
			// plus 18.
			tempBackgroundPixelInset2.height = (Mathf.Abs(r1.yMax - r3In.yMin) + 13.0f + 4.0f) * -1;
			this.background.pixelInset = tempBackgroundPixelInset2;
		}
		else
		{
			Rect tempBackgroundPixelInset2 = this.background.pixelInset;
			tempBackgroundPixelInset2.height = (r1.height + 18.0f) * -1;
			this.background.pixelInset = tempBackgroundPixelInset2;
		}

		return isComparableEquipment;
	}
}
