/*
 * Updates the single-player HUD each frame after other updates: health as "current / max", attack
 * power, and a health box tinted from red toward the normal color as health rises. Once gameInfo
 * lists more than one hero, the component disables itself, but the frame in which that happens
 * still finishes the update below.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewCanvas : MonoBehaviour {
    public Hero hero;
    public Image roomCornerInfoImage;
    public Text roomCornerInfoText;
    public Text singleplayerHealthText;
    public Text singleplayerAttackPowerText;
    public Image singleplayerHealthBoxImage;
    public Color healthBoxImageNormalColor, healthBoxImageRedColor;
    public GameObject singleplayerInteractionBox;
    public Image singleplayerInteractionButtonImage;
    public Text singleplayerInteractionText;

    public Sprite ps3UpSprite, ps3DownSprite, ps3LeftSprite, ps3RightSprite, ps3SelectSprite, ps3StartSprite,
        ps3TriangleSprite, ps3CircleSprite, ps3CrossSprite, ps3SquareSprite,
        ps3L1Sprite, ps3L2Sprite, ps3L3Sprite, ps3R1Sprite, ps3R2Sprite, ps3R3Sprite;

    public Sprite xboxUpSprite, xboxDownSprite, xboxLeftSprite, xboxRightSprite, xboxBackSprite, xboxStartSprite,
        xboxYSprite, xboxBSprite, xboxASprite, xboxXSprite,
        xboxLBSprite, xboxLTSprite, xboxL3Sprite, xboxRBSprite, xboxRTSprite, xboxR3Sprite;

    public void LateUpdate () {
        if (hero.ui.gameInfo.heroes.Count > 1) {
            this.GetComponent<NewCanvas>().enabled = false;
        }

        singleplayerHealthText.text = NumberHelper.NumberFormat(hero.health) + " / " + NumberHelper.NumberFormat(hero.maxHealth);
        int damage = hero.GetCurrentBaseDamageWithWeapon();
        // When a consumable is equipped, attack power shows 0 instead of the weapon damage.
        Consumable equippedConsumable = hero.inventory.equippedItem.gameObject.GetComponent<Consumable>();
        if (equippedConsumable != null) {
            damage = 0;
        }
        singleplayerAttackPowerText.text = NumberHelper.NumberFormat(damage);

        // The multiplication forces float division, so pct is a fraction. For example, 30 / 120
        // gives 0.25, a color a quarter of the way from red to normal. Color.Lerp clamps pct to
        // 0..1.
        float pct = hero.health * 1.0f / hero.maxHealth;
        singleplayerHealthBoxImage.color = Color.Lerp(healthBoxImageRedColor, healthBoxImageNormalColor, pct);
    }
}
