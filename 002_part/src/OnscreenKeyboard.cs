/*
 * Lets a gamepad drive an on-screen keyboard. Each frame it reads one input device and moves the
 * highlight along the neighbour links each key holds. On the confirm button it applies the
 * highlighted key to localCoopSetup's input box. Special keys are told apart by their GameObject
 * names, and every other key types its own label. Awake copies the inspector colours into statics
 * before Start highlights the starting key. After that, every move goes through ActivateKey, which
 * keeps currentKey and the coloured highlight in step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using InControl;
using UnityEngine.SceneManagement;

public class OnscreenKeyboard : MonoBehaviour {
	public LocalCoopSetup localCoopSetup;
	public List<OnscreenKeyboardKey> keys;
	public OnscreenKeyboardKey currentKey;
	public InputDevice currentInputDevice;
  public Color inactiveKeyColor;
  public Color activeKeyColor;
	/// <summary>
	/// These statics let every key colour itself in its own Start without holding a reference to
	/// this keyboard. They are filled in Awake, which Unity runs before the Start calls of the
	/// scene's objects.
	/// </summary>
	public static Color InactiveKeyColor;
	public static Color ActiveKeyColor;
  /// <summary>
  /// When true, Update replaces currentInputDevice each frame with whichever device InControl last
  /// saw in use.
  /// </summary>
  public bool useAnyInputDevice;
  public bool capslockIsPressed;

  void Awake(){
    InactiveKeyColor = inactiveKeyColor;
    ActiveKeyColor = activeKeyColor;
  }

	void Start () {
		ActivateKey(currentKey);
	}

	void Update () {
    if(useAnyInputDevice){
      currentInputDevice = InControl.InputManager.ActiveDevice;
    }

    // A stick at half deflection counts as pressed. WasPressed is true only on the frame that
    // threshold is crossed, so holding the stick moves the highlight one key, not one key per
    // frame.
    if (currentInputDevice != null || ThisPlatform.IsWiiU) {
      if (currentInputDevice.LeftStickUp != null) {
        currentInputDevice.LeftStickUp.StateThreshold = 0.5f;
      }
      if (currentInputDevice.LeftStickDown != null) {
        currentInputDevice.LeftStickDown.StateThreshold = 0.5f;
      }
      if (currentInputDevice.LeftStickLeft != null) {
        currentInputDevice.LeftStickLeft.StateThreshold = 0.5f;
      }
      if (currentInputDevice.LeftStickRight != null) {
        currentInputDevice.LeftStickRight.StateThreshold = 0.5f;
      }

      bool pressedOnKey = false;
      bool pressedUp = false;
      bool pressedDown = false;
      bool pressedLeft = false;
      bool pressedRight = false;

      //Choose the next key
      OnscreenKeyboardKey nextKey = null;

      // Only one direction is taken per frame, checked in the order up, down, left, right. A key
      // with no neighbour that way leaves nextKey null, so the highlight stays where it is.
      if(!pressedUp && (((currentInputDevice.LeftStickUp != null) && (currentInputDevice.LeftStickUp.WasPressed)) || ((currentInputDevice.DPadUp != null) && (currentInputDevice.DPadUp.WasPressed)))){
        nextKey = currentKey.keyAbove;
      }else if (!pressedDown && (((currentInputDevice.LeftStickDown != null) && (currentInputDevice.LeftStickDown.WasPressed)) || ((currentInputDevice.DPadDown != null) && (currentInputDevice.DPadDown.WasPressed)))) {
        nextKey = currentKey.keyBelow;
      }else if (!pressedLeft && (((currentInputDevice.LeftStickLeft != null) && (currentInputDevice.LeftStickLeft.WasPressed)) || ((currentInputDevice.DPadLeft != null) && (currentInputDevice.DPadLeft.WasPressed)))) {
        nextKey = currentKey.keyLeft;
      }else if (!pressedRight && (((currentInputDevice.LeftStickRight != null) && (currentInputDevice.LeftStickRight.WasPressed)) || ((currentInputDevice.DPadRight != null) && (currentInputDevice.DPadRight.WasPressed)))) {
        nextKey = currentKey.keyRight;
      }

      if(nextKey != null){
        //Activate the new key
        ActivateKey(nextKey);
      }else if(pressedOnKey || ((currentInputDevice.Action1 != null) && (currentInputDevice.Action1.WasPressed))) {
        // Special keys are matched by exact GameObject name, so a renamed special key falls to the
        // default case and types its label.
        switch (currentKey.gameObject.name) {
          //Space
          case "KeyboardKey Space":
            localCoopSetup.inputBoxInput.text += " ";
            break;
          //Capslock
          case "KeyboardKey Capslock":
            ToggleCapslock();
            break;
          //Backspace
          case "KeyboardKey Backspace":
            // Removes the last character; on an empty box nothing changes, though the confirm
            // sound still plays.
            if(localCoopSetup.inputBoxInput.text.Length > 0){
              localCoopSetup.inputBoxInput.text = localCoopSetup.inputBoxInput.text.Substring(0, localCoopSetup.inputBoxInput.text.Length-1);
            }
            break;
          //Cancel
          case "KeyboardKey Cancel":
            localCoopSetup.needToEscape = true;
            break;
          //Done
          case "KeyboardKey Done":
            localCoopSetup.needToConfirm = true;
            break;
          //Default - A letter or a symbol
          default:
            // Typed text is capped at 18 characters. Further presses add nothing but still play
            // the confirm sound.
            if(localCoopSetup.inputBoxInput.text.Length < 18){
              localCoopSetup.inputBoxInput.text += currentKey.text.text;
            }
            break;
        }
        localCoopSetup.confirmSound.Play();
      }
    }
	}

  /// <summary>
  /// Flips the flag and then recases only labels that are exactly one character long, so word
  /// labels such as Space keep their text. Typed letters take the label's current case.
  /// </summary>
  public void ToggleCapslock(){
    capslockIsPressed = !capslockIsPressed;
    foreach(OnscreenKeyboardKey key in keys){
      if(key.text.text.Length == 1){
        key.text.text = !capslockIsPressed ? key.text.text.ToLower() : key.text.text.ToUpper();
      }
    }
  }

	/// <summary>
	/// currentKey must already be set, because its colour is reset before the swap. Start passes
	/// currentKey itself, which just colours it active. keyDownSound plays on every call, including
	/// that first one.
	/// </summary>
	public void ActivateKey(OnscreenKeyboardKey keyToActivate){
		currentKey.GetComponent<Image>().color = InactiveKeyColor;
		currentKey = keyToActivate;
		currentKey.GetComponent<Image>().color = ActiveKeyColor;
    localCoopSetup.keyDownSound.Play();
	}

}
