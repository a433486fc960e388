using UnityEngine;

/// <summary>
/// One player's column on the player column screen. Columns are spread evenly across the screen in
/// player order.
/// </summary>
public class PlayerColumn : MonoBehaviour
{
	public Hero hero;
	public GUIText text;

	public void Init(Hero newHero)
	{
		hero = newHero;
		PlayerColumnManager playerColumnManager = hero.ui.playerColumnManager;
		transform.parent = playerColumnManager.transform;
		// GUI positions are in viewport units: with 2 players the columns sit at 0.25 and 0.75.
		Vector3 position = transform.localPosition;
		position.x = (hero.player.number - 0.5f) / hero.ui.gameInfo.heroes.Count;
		transform.localPosition = position;
		playerColumnManager.columns.Add(GetComponent<PlayerColumn>());
		UpdateText();
	}

	public void UpdateText()
	{
		text.text = hero.player.displayName;
	}
}
