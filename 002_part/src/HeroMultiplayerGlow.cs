/*
 * Tints the multiplayer glow sprite with one of eight inspector colors chosen by player color, and
 * keeps the glow from rotating with its parent.
 */
using UnityEngine;

public class HeroMultiplayerGlow : MonoBehaviour
{
	public SpriteRenderer sr;
	public Color green;
	public Color red;
	public Color blue;
	public Color turquoise;
	public Color pink;
	public Color purple;
	public Color orange;
	public Color yellow;

	public void SetColor(PlayerColor pc)
	{
		// A PlayerColor with no matching case leaves the current color unchanged.
		switch (pc)
		{
		case PlayerColor.Green:
			this.sr.color = this.green;
			break;
		case PlayerColor.Red:
			this.sr.color = this.red;
			break;
		case PlayerColor.Blue:
			this.sr.color = this.blue;
			break;
		case PlayerColor.Turquoise:
			this.sr.color = this.turquoise;
			break;
		case PlayerColor.Pink:
			this.sr.color = this.pink;
			break;
		case PlayerColor.Purple:
			this.sr.color = this.purple;
			break;
		case PlayerColor.Orange:
			this.sr.color = this.orange;
			break;
		case PlayerColor.Yellow:
			this.sr.color = this.yellow;
			break;
		}
	}

	public void LateUpdate()
	{
		// LateUpdate runs after every Update, so any rotation the parent picked up this frame,
		// such as the walking tilt, is cancelled before the glow is drawn.
		base.transform.rotation = Quaternion.identity;
	}
}
