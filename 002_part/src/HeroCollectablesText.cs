/*
 * Lays out a right-to-left row of HUD counters and keeps their texts current. Update calls
 * UpdateSizes every frame, and each element's x position is taken from the element placed before
 * it. The chain runs kittens (when any were sacrificed), punishments (when any are active), key,
 * soul and coin, and then the key background is stretched to the coin icon. The static
 * UpdateSoulText and UpdateCoinText write counter strings through a hero's ui.collectablesText,
 * and SetInstructionText sizes the instruction panel for one or several heroes.
 */
using UnityEngine;

public class HeroCollectablesText : MonoBehaviour
{
	public GUIText kittenText;
	public GUITexture kittenTexture;
	
	public GUIText punishmentsText;
	
	public GUITexture punishmentsTexture;
	
	public GUIText smallKeyText;
	public GUITexture smallKeyBackground;
	public GUITexture smallKeyTexture;
	
	public GUIText soulText;
	public GameObject soul;
	
	public GUIText coinText;
	public GUITexture coin;
	
	public Camera aboveTheUiCamera;
	
	public GUIText instructionsText;
	public GUITexture instructionsBackground;

	public Hero hero;


	public void Awake()
	{
		// Overrides any hero assigned in the inspector.
		this.hero = Hero.GetHero();

		// Each counter text is moved down 2 pixels once here; UpdateSizes changes only x offsets,
		// so this shift persists.
		float adjustmentOffset = 2.0f;
		this.smallKeyText.pixelOffset = new Vector2(this.smallKeyText.pixelOffset.x, this.smallKeyText.pixelOffset.y - adjustmentOffset);
		this.soulText.pixelOffset = new Vector2(this.soulText.pixelOffset.x, this.soulText.pixelOffset.y - adjustmentOffset);
		this.coinText.pixelOffset = new Vector2(this.coinText.pixelOffset.x, this.coinText.pixelOffset.y - adjustmentOffset);
		this.punishmentsText.pixelOffset = new Vector2(this.punishmentsText.pixelOffset.x, this.punishmentsText.pixelOffset.y - adjustmentOffset);
		this.kittenText.pixelOffset = new Vector2(this.kittenText.pixelOffset.x, this.kittenText.pixelOffset.y - adjustmentOffset);
	}

	public void UpdateSizes()
	{
		Rect r = new Rect();
		Rect r2 = new Rect();

		// The key text restarts at x = -20 every frame before the kitten and punishment blocks
		// push it left, so positions never accumulate across frames.
		Vector2 tempPixelOffset = this.smallKeyText.pixelOffset;
		tempPixelOffset.x = -20.0f;
		this.smallKeyText.pixelOffset = tempPixelOffset;
		
		if(this.hero != null && this.hero.kittensSacrificed > 0)
		{
			this.kittenText.text = this.hero.kittensSacrificed.ToString();

			r = this.kittenText.GetScreenRect();

			// The icon's inset x is the text offset minus the measured text width minus a 19-pixel
			// gap.
			Rect tempPixelInset = this.kittenTexture.pixelInset;
			tempPixelInset.x = this.kittenText.pixelOffset.x - r.width - 19.0f;
			this.kittenTexture.pixelInset = tempPixelInset;
			
			if(!this.kittenText.gameObject.activeSelf)
			{
				this.kittenText.gameObject.SetActive(true);
			}

			Vector2 tempPixelOffset4 = this.smallKeyText.pixelOffset;
			tempPixelOffset4.x = this.kittenTexture.pixelInset.x - 17.0f;
			this.smallKeyText.pixelOffset = tempPixelOffset4;
		}

		if(this.hero != null && this.hero.ui != null && this.hero.ui.punisher != null)
		{
			int numberOfPunishments = this.hero.ui.punisher.finalPunishments.activeCount;
			if(numberOfPunishments > 0)
			{
				this.punishmentsText.text = numberOfPunishments.ToString();
				
				// This checks only whether the kitten text object is active; UpdateSizes turns it
				// on but never off, so once shown it keeps placing the punishments beside the
				// kitten icon.
				if(this.kittenText.gameObject.activeSelf)
				{
					Vector2 tempPixelOffset3 = this.punishmentsText.pixelOffset;
					tempPixelOffset3.x = this.kittenTexture.pixelInset.x - 16.0f;
					this.punishmentsText.pixelOffset = tempPixelOffset3;
				}
				else
				{
					Vector2 tempPixelOffset3 = this.punishmentsText.pixelOffset;
					tempPixelOffset3.x = -20.0f;
					this.punishmentsText.pixelOffset = tempPixelOffset3;
				}
				
				if(!this.punishmentsText.gameObject.activeSelf)
				{
					this.punishmentsText.gameObject.SetActive(true);
				}
				
				r = this.punishmentsText.GetScreenRect();
				
				Rect tempPixelInset = this.punishmentsTexture.pixelInset;
				tempPixelInset.x = this.punishmentsText.pixelOffset.x - r.width - 21.0f;
				this.punishmentsTexture.pixelInset = tempPixelInset;

				// Replaces the key offset set in the kitten block, so the chain becomes kittens,
				// punishments, key.
				Vector2 tempPixelOffset4 = this.smallKeyText.pixelOffset;
				tempPixelOffset4.x = this.punishmentsTexture.pixelInset.x - 14.0f;
				this.smallKeyText.pixelOffset = tempPixelOffset4;
			}
			else
			{
				if(this.punishmentsText.gameObject.activeSelf)
				{
					this.punishmentsText.gameObject.SetActive(false);
				}
			}
		}

		// Example: key text at -20 with width 30 puts the key icon at -20 - 30 - 13 = -63 and the
		// soul text at -63 - 17 = -80.
		r = this.smallKeyText.GetScreenRect();
		
		Rect tempPixelInsetTexture = this.smallKeyTexture.pixelInset;
		tempPixelInsetTexture.x = this.smallKeyText.pixelOffset.x - r.width - 13.0f;
		this.smallKeyTexture.pixelInset = tempPixelInsetTexture;
		
		Vector2 tempPixelOffset2 = this.soulText.pixelOffset;
		tempPixelOffset2.x = this.smallKeyTexture.pixelInset.x - 17.0f;
		this.soulText.pixelOffset = tempPixelOffset2;
		
		Rect soulTextRect = this.soulText.GetScreenRect();
		
		// The soul is a world object, so the soul text's screen rect is converted through
		// aboveTheUiCamera, and its local z is then fixed at -2300.
		this.soul.transform.position = this.aboveTheUiCamera.ScreenToWorldPoint(new Vector3(soulTextRect.x + 9.0f, soulTextRect.center.y + 1.0f, 0.0f));
		
		Vector3 tempSoulLocalPosition = this.soul.transform.localPosition;
		tempSoulLocalPosition.z = -2300.0f;
		this.soul.transform.localPosition = tempSoulLocalPosition;
		
		this.coinText.pixelOffset = new Vector2(this.soulText.pixelOffset.x - soulTextRect.width - 11.0f, this.coinText.pixelOffset.y);
		
		r2 = this.coinText.GetScreenRect();
		
		Rect tempPixelInsetTexture2 = this.coin.pixelInset;
		tempPixelInsetTexture2.x = this.coinText.pixelOffset.x - r2.width - 7.0f;
		this.coin.pixelInset = tempPixelInsetTexture2;
		
		Rect tempBackgroundPixelInset = this.smallKeyBackground.pixelInset;
		// Width follows the coin icon: a coin inset x of -150 gives a width of -161, so the
		// background grows with the row.
		tempBackgroundPixelInset.width = this.coin.pixelInset.x - 11.0f;
		this.smallKeyBackground.pixelInset = tempBackgroundPixelInset;

	}

	public void Update()
	{
		this.UpdateSizes();
	}
	
	public void SetInstructionText(string newText)
	{
		this.instructionsText.text = newText;

		// With one hero, the text keeps its layout and the background gets a negative width of
		// text width plus 20. Otherwise the text is moved top-left to fixed offsets first, so the
		// rect measured afterwards matches its new place.
		if(this.hero.ui.gameInfo.heroes.Count == 1)
		{
			Rect tempInstructionsBackgroundPixelInset = instructionsBackground.pixelInset;
			Rect r4 = this.instructionsText.GetScreenRect();
			tempInstructionsBackgroundPixelInset.width = -r4.width - 20.0f;
			this.instructionsBackground.pixelInset = tempInstructionsBackgroundPixelInset;
		}
		else
		{
			this.instructionsText.anchor = TextAnchor.UpperLeft;
			this.instructionsText.alignment = TextAlignment.Left;
			
			Vector3 tempInstructionLocal = this.instructionsText.transform.localPosition;
			tempInstructionLocal.x = 0;
			tempInstructionLocal.y = 1;
			this.instructionsText.transform.localPosition = tempInstructionLocal;
			
			Vector2 tempPixelOffset = new Vector2(20, -35);
			this.instructionsText.pixelOffset = tempPixelOffset;
			
			
			Rect tempInstructionsBackgroundPixelInset = instructionsBackground.pixelInset;
			
			Rect r4 = this.instructionsText.GetScreenRect();
			tempInstructionsBackgroundPixelInset.width = r4.width + 20.0f;
			
			this.instructionsBackground.pixelInset = tempInstructionsBackgroundPixelInset;
			
			
			Vector3 tempInstructionBackgroundLocal = this.instructionsBackground.transform.localPosition;
			tempInstructionBackgroundLocal.x = 0;
			tempInstructionBackgroundLocal.y = 0;
			this.instructionsBackground.transform.localPosition = tempInstructionBackgroundLocal;
			
			
			Rect tempInstructionsBackgroundPixelInset2 = this.instructionsBackground.pixelInset;
			tempInstructionsBackgroundPixelInset2.x = 10;
			tempInstructionsBackgroundPixelInset2.y = -43;
			this.instructionsBackground.pixelInset = tempInstructionsBackgroundPixelInset2;
		}
		
		this.instructionsText.gameObject.SetActive(true);
	}
	
	public static void UpdateSoulText(Hero newHero)
	{
		if(newHero != null && newHero.ui != null)
		{
			// The six leading spaces widen the soul text's screen rect, whose left edge
			// UpdateSizes uses to place the soul object.
			string extraSoulSpaces = "      ";
			newHero.ui.collectablesText.soulText.text = extraSoulSpaces + NumberHelper.NumberFormat(newHero.souls) + " / " + NumberHelper.NumberFormat(newHero.maxSouls);
		}
	}

	public static void UpdateCoinText(Hero newHero)
	{
		// Requires newHero and newHero.ui to be non-null.
		newHero.ui.collectablesText.coinText.text = NumberHelper.NumberFormat(newHero.coins);
	}
}
