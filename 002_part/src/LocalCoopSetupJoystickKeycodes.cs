/*
 * Holds one player's controller binding data for local co-op setup. Setup stores the input type
 * and appends sixteen named buttons in a fixed order, with PlayStation labels for the PlayStation
 * type and labels such as A, B, X and Y otherwise. For the Keyboard type it also fills
 * buttonsFinal and axisNames, one entry per button.
 */
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

[System.Serializable]
public class LocalCoopSetupJoystickKeycodes
{
    public InputDevice inputDevice;
    public LocalCoopSetupInputType inputType;
    public bool tattieBogle;
    public string joystickName;
    /// <summary>
    /// Button names in Setup's fixed order; the list index identifies the control.
    /// </summary>
    public List<ControllerSetupButton> buttons = new List<ControllerSetupButton>();
    /// <summary>
    /// For Keyboard, each entry is a copy of the button at the same index in buttons.
    /// </summary>
    public List<ControllerSetupButton> buttonsFinal = new List<ControllerSetupButton>();
    /// <summary>
    /// For Keyboard, holds one empty name per button, kept at the same index as buttonsFinal.
    /// </summary>
    public List<string> axisNames = new List<string>();

    public LocalCoopSetupJoystickKeycodes()
    {

    }

    public void Setup(LocalCoopSetupInputType newInputType)
    {
        inputType = newInputType;
        AddButton("D-Pad Up");
        AddButton("D-Pad Down");
        AddButton("D-Pad Left");
        AddButton("D-Pad Right");
        AddButton(IsPS3() ? "Select" : "Back");
        AddButton("Start");
        AddButton(IsPS3() ? "Triangle" : "Y");
        AddButton(IsPS3() ? "Circle" : "B");
        AddButton(IsPS3() ? "Cross" : "A");
        AddButton(IsPS3() ? "Square" : "X");
        AddButton(IsPS3() ? "L1" : "Left Bumper");
        AddButton(IsPS3() ? "L2" : "Left Trigger");
        AddButton(IsPS3() ? "L3" : "Left Stick");
        AddButton(IsPS3() ? "R1" : "Right Bumper");
        AddButton(IsPS3() ? "R2" : "Right Trigger");
        AddButton(IsPS3() ? "R3" : "Right Stick");

        // Only Keyboard gets buttonsFinal and axisNames filled here; other types leave both lists
        // as they were.
        if (inputType == LocalCoopSetupInputType.Keyboard)
        {
            foreach (ControllerSetupButton csb in buttons)
            {
                ControllerSetupButton csb2 = new ControllerSetupButton();
                csb2.displayName = csb.displayName;
                // KeyCode.None marks the button as not yet bound to a key.
                csb2.keyCode = KeyCode.None;
                buttonsFinal.Add(csb2);
                axisNames.Add(string.Empty);
            }
        }
    }

    public void AddButton(string displayName)
    {
        ControllerSetupButton csb = new ControllerSetupButton();
        csb.displayName = displayName;
        buttons.Add(csb);
    }

    public bool IsPS3()
    {
        return inputType == LocalCoopSetupInputType.PlayStation;
    }
}
