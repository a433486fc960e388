/*
 * Keeps an on-screen health readout and attack-power label in step with the hero, rebuilding them
 * only when health, max health or shown attack power change. On each rebuild it places the icon
 * and label just right of the health text, widens the background to fit both, and tints it from
 * red toward the normal colour as health rises.
 */
using UnityEngine;

public class HeroHealthText : MonoBehaviour
{
	public Hero hero;
	public GUITexture background;
	public Color normalBackgroundColor;
	public Color redBackgroundColor;
	public GUITexture attackPowerIcon;
	public GUIText attackPowerText;

	public int lastHeroHealth;
	public int lastHeroMaxHealth;
	public int lastAttackPower;
	public GUIText thisGuiText;

	[Header("TapTap")]
	public Color taptapColor;

	public void  Awake (){
		// The -1 values never match real stats, so the first LateUpdate always draws.
		lastHeroHealth = -1;
		lastHeroMaxHealth = -1;
		lastAttackPower = -1;

		attackPowerText.pixelOffset = new Vector2(attackPowerText.pixelOffset.x , attackPowerText.pixelOffset.y - 2f);
		thisGuiText.pixelOffset = new Vector2(thisGuiText.pixelOffset.x , thisGuiText.pixelOffset.y - 2f);

	}
	
	public void  LateUpdate (){
		
		if(hero == null)
		{
			hero = Hero.GetHero();
		}
		
		
		var heroAttackPower = hero.GetCurrentBaseDamageWithWeapon();
		
		// Consumables and the MrBigguns item show an attack power of 0.
		if(hero.inventory.equippedItem.inventoryItemType  == InventoryItemType.Consumable ||  hero.inventory.equippedItem.inventoryItemType == InventoryItemType.MrBigguns ){
			heroAttackPower = 0;
		}
		
		// If nothing changed since the last draw, the text and layout are left untouched.
		if(hero.health == lastHeroHealth && hero.maxHealth == lastHeroMaxHealth && heroAttackPower == lastAttackPower) {
			return;
		}

		var zeroChar = "      ";

		thisGuiText.text = zeroChar + NumberHelper.NumberFormat(hero.health) + " / " + NumberHelper.NumberFormat(hero.maxHealth);
		attackPowerText.text = NumberHelper.NumberFormat(heroAttackPower);

		var pixelInset = attackPowerIcon.pixelInset;

		// The icon sits 14 pixels past the right edge of the health text, and the number sits 22
		// pixels past the icon.
		pixelInset.x = thisGuiText.GetScreenRect().xMax + 14;

		attackPowerIcon.pixelInset = pixelInset;
		var attackTextOffset = attackPowerText.pixelOffset;
		var iconX = attackPowerIcon.pixelInset.x;
		attackTextOffset.x = iconX + 22;



		attackPowerText.pixelOffset = attackTextOffset;

		var pixelInset2 = background.pixelInset;
		pixelInset2.width = thisGuiText.GetScreenRect().width + attackPowerText.GetScreenRect().width + 20 + 37 ;
		
		background.pixelInset = pixelInset2;

		// For example, 25 / 100 gives 0.25, which makes a colour a quarter of the way from red to
		// normal.
		var healthFraction = hero.health * 1f / hero.maxHealth;

		background.color = Color.Lerp( redBackgroundColor, normalBackgroundColor , healthFraction);

		lastHeroHealth = hero.health;
		lastHeroMaxHealth = hero.maxHealth;
		lastAttackPower = heroAttackPower;

	}
}
