using UnityEngine;

/// <summary>
/// One co-op player's HUD panel, with that player's interaction prompt and item pop-up. Init ties
/// it to its hero and adds it to PlayerHudManager.huds, which is kept in player order.
/// </summary>
public class PlayerHud : MonoBehaviour
{
	public Hero hero;
	public GUITexture background;
	public GUITexture avatar;
	public InteractionText interactionText;
	public PlayerHudItemPopUp itemPopUp;

	public void Init(Hero newHero)
	{
		hero = newHero;
		hero.PlayerHud = GetComponent<PlayerHud>();
		hero.interactionText = interactionText;
		itemPopUp.playerHud = GetComponent<PlayerHud>();

		PlayerHudManager playerHudManager = hero.ui.playerHudManager;
		if (!playerHudManager.huds.Contains(this))
		{
			playerHudManager.huds.Add(this);
		}
		gameObject.SetActive(true);
	}
}
