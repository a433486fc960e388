/*
 * Holds a key's label and four navigation neighbours; it starts in the inactive colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnscreenKeyboardKey : MonoBehaviour {
	public Text text;
	public OnscreenKeyboardKey keyAbove;
	public OnscreenKeyboardKey keyBelow;
	public OnscreenKeyboardKey keyLeft;
	public OnscreenKeyboardKey keyRight;

	void Start () {
		GetComponent<Image>().color = OnscreenKeyboard.InactiveKeyColor;
	}

}
