/*
 * Title screen menu: W, S, the arrow keys or the scroll wheel move the highlight, and Return
 * confirms. Each MenuOption's numberInArray must equal its index in menuOptions, because
 * navigation indexes the array with it. The highlighted option is drawn in highlightColor inside
 * angle brackets, and the previous one goes back to white plain text. Confirming plays a sound,
 * then loads scene 1 for START or quits for EXIT.
 */
using UnityEngine;

[System.Serializable]
public class MenuOption : MonoBehaviour
{
	public string normalText;
	public int numberInArray;
}

public class TitleMenu : MonoBehaviour 
{
	public MenuOption[] menuOptions;
	public MenuOption highlightedMenuOption;
	public Color highlightColor;
	public AudioSource highlightSound;
	public AudioSource confirmSound;

	public void Start () {
		// The previous and new options are the same here, so this only applies the highlight
		// styling, without a sound.
		HighlightMenuOption (highlightedMenuOption, false);
	}

	public void Update () {
		MenuOption newMenuOption = null;
		if (Input.GetKeyDown (KeyCode.S) || Input.GetKeyDown (KeyCode.DownArrow) || Input.GetAxis ("Mouse ScrollWheel") < 0) {
			// The highlight stops at either end of the list instead of wrapping.
			if (highlightedMenuOption.numberInArray != menuOptions.Length-1) {
				newMenuOption = menuOptions[highlightedMenuOption.numberInArray + 1];
			}
		}
		else if (Input.GetKeyDown (KeyCode.W) || Input.GetKeyDown (KeyCode.UpArrow) || Input.GetAxis ("Mouse ScrollWheel") > 0) {
			if (highlightedMenuOption.numberInArray != 0) {
				newMenuOption = menuOptions[highlightedMenuOption.numberInArray - 1];
			}
		}

		if (newMenuOption != null) {
			HighlightMenuOption (newMenuOption, true);
		}

		// Return is checked after movement, so pressing it in the same frame as a move confirms
		// the newly highlighted option.
		if (Input.GetKeyDown (KeyCode.Return)) {
			ConfirmMenuOption (highlightedMenuOption);
		}
	}

	public void ConfirmMenuOption (MenuOption menuOption) {
		confirmSound.enabled = true;
		confirmSound.Play ();
		if (menuOption.normalText == "START") {
			Application.LoadLevel (1);
		}
		else if (menuOption.normalText == "EXIT") {
			Application.Quit ();
		}
	}

	public void HighlightMenuOption (MenuOption menuOption, bool playSound) {
		highlightedMenuOption.GetComponent<GUIText>().color = Color.white;
		highlightedMenuOption.GetComponent<GUIText>().text = highlightedMenuOption.normalText;
		menuOption.GetComponent<GUIText>().text = "<> " + menuOption.normalText + " <>";
		menuOption.GetComponent<GUIText>().color = highlightColor;
		highlightedMenuOption = menuOption;
		if (playSound == true) {
			highlightSound.enabled = true;
			highlightSound.Play ();
		}
	}
}
