/*
 * Scales a fixed set of HUD texts by a shared static multiplier that cycles through 1, 2 and 3 and
 * is saved under the FontScale preference key. IncrementFontSize advances and saves the scale,
 * then UpdateFontSizes applies it to the room-name label, its background and the large overlay
 * texts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FontSizeHelper : MonoBehaviour
{
	public static int defaultFontSize = 16;
	public static int fontScale = 1;
	public Hero hero;
	
	public void Start ()
	{
		// Start resets the static scale to 1 and does not read the saved preference.
		fontScale = 1;
	}

	public void IncrementFontSize ()
	{
		fontScale++;
		// The scale wraps after 3, so 3 followed by one call gives 1.
		if (fontScale > 3) {
			fontScale = 1;
		}
		PlayerPrefs.SetInt ("FontScale", fontScale);
		PlayerPrefsManager.SavePlayerPrefs ();
		UpdateFontSizes ();
	}

	public void UpdateFontSizes ()
	{
		int size = defaultFontSize * fontScale;

		hero.ui.roomName.GetComponent<GUIText> ().fontSize = size;
		GUITexture rnBackground = hero.ui.roomName.GetComponent<RoomNumber> ().GetBackground ();
		Rect bgPI = rnBackground.pixelInset;
		// The background height follows the text size plus 17 pixels of padding; at scale 2 that
		// is 32 + 17 = 49.
		bgPI.height = size + 17; // can change 17 to be the pixel padding amount, or divide the size by something
		rnBackground.pixelInset = bgPI;
		hero.levelCreator.UpdateRoomNameGUI ();

		MassiveGui mg = hero.ui.massiveGui;
		mg.titleText.fontSize = 32 * fontScale;
		mg.titleTextShadow.fontSize = 32 * fontScale;
		mg.breadcrumbTrail.text.fontSize = 14 * fontScale;
		mg.breadcrumbTrail.textShadow.fontSize = 14 * fontScale;
		mg.actions.fontSize = 14 * fontScale;
		mg.actionsShadow.fontSize = 14 * fontScale;
	}
}
