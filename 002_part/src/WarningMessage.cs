/*
 * Rebuilds a warning text every LateUpdate from the heroes' state: each fallen hero or hero with
 * low health adds a line, naming the player when there are several heroes. The number of such
 * heroes sets the height and offset of a red glow, and the glow is shown only while there is text.
 * Text and shadow always show the same string. Once the death screen is active, the object turns
 * itself off.
 */
using UnityEngine;
using System.Text;

public class WarningMessage : MonoBehaviour {
	public MyUI ui;
	public GUIText text;
	public GUIText shadow;
	public GUITexture glow;
	public string currentString;
	
	[Header("TapTap")]
	public Color taptapGlowColor;
	
	private void SetText(string newString) {
		this.text.text = newString;
		this.shadow.text = newString;
		this.currentString = newString;
	}

	public void LateUpdate() {
		// If you've died, bail.
		if (this.ui.youHaveDied.gameObject.activeSelf) {
			// Turning off its own object stops LateUpdate until something turns it on again.
			this.gameObject.SetActive(false);
			return;
		}
	
		string newText = string.Empty;

		int numAtRisk = 0;
		for (int i = 0; i < this.ui.gameInfo.heroes.Count; i ++) {
			Hero hero = this.ui.gameInfo.heroes[i];
			
			if (!hero.isAlive) {
				// With a single hero a fallen hero adds no text, but it still counts toward
				// numAtRisk.
				if (this.ui.gameInfo.heroes.Count == 1) {
					newText += string.Empty;
				}
				else {
					StringBuilder sb = new StringBuilder();
					sb.Append(LanguageManager.GetString("Warning_PlayerNameHasFallen"));
					// Player numbers start at 1, while playerNames starts at 0.
					sb.Replace("%PLAYER_NAME%", this.ui.gameInfo.playerNames[hero.player.number - 1]);
					sb.Append("\n");
					newText += sb.ToString();
				}
				numAtRisk ++;
				// Fallen heroes are not checked for low health, so each hero counts at most once.
				continue;
			}
			
			if (hero.HealthIsLow()) {
				if (this.ui.gameInfo.heroes.Count == 1) {
					newText += LanguageManager.GetString("Warning_YourHealthIsLow");
				}
				else {
					StringBuilder sb = new StringBuilder();
					sb.Append(LanguageManager.GetString("Warning_PlayerNameHealthIsLow"));
					sb.Replace("%PLAYER_NAME%", this.ui.gameInfo.playerNames[hero.player.number - 1]);
					sb.Append("\n");
					newText += sb.ToString();
				}
				numAtRisk ++;
				continue;
			}
		}
		
		// Update the text
		this.SetText(newText);
		
		// If I have text, I should be visible
		if (newText.Length > 0 && !this.glow.gameObject.activeSelf) {
			// The glow follows the text, so a lone fallen hero leaves it hidden even though
			// numAtRisk is 1.
			this.glow.gameObject.SetActive(true);
		}
		
		// If I don't have text, I should be hidden
		else if (newText.Length == 0 && this.glow.gameObject.activeSelf) {
			this.glow.gameObject.SetActive(false);
		}
	
		// Handle showing the red glow
		if (this.glow.gameObject.activeSelf) {
			// More heroes at risk give a lower, taller glow; e.g. 3 sets y -124 and height 161.
			// Any other count keeps the previous inset.
			switch (numAtRisk) {
				case 1:
					Rect pixelInset1 = this.glow.pixelInset;
					pixelInset1.y = -82;
					pixelInset1.height = 147;
					this.glow.pixelInset = pixelInset1;
					break;
				case 2:
					Rect pixelInset2 = this.glow.pixelInset;
					pixelInset2.y = -102;
					pixelInset2.height = 147;
					this.glow.pixelInset = pixelInset2;
					break;
				case 3:
					Rect pixelInset3 = this.glow.pixelInset;
					pixelInset3.y = -124;
					pixelInset3.height = 161;
					this.glow.pixelInset = pixelInset3;
					break;
				case 4:
					Rect pixelInset4 = this.glow.pixelInset;
					pixelInset4.y = -160;
					pixelInset4.height = 207;
					this.glow.pixelInset = pixelInset4;
					break;
			}
		}
	}
}
