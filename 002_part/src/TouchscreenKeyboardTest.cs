/*
 * Holds a text component, a keyboard and a default string, with no behaviour.
 */
using UnityEngine;

public class TouchscreenKeyboardTest : MonoBehaviour {

	public UnityEngine.UI.Text textComponent;

	public TouchScreenKeyboard touchscreenKeyboard;

	public string origString = "Player 1";

}
