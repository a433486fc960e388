/*
 * A serializable set of flags for the gamepad directions and the right trigger. One group is named
 * for just-pressed checks and the other for held checks. The class has no methods, so it only
 * stores these values.
 */
using UnityEngine;

[System.Serializable]
public class GamepadHelper
{
    public bool thumbstickUp_getKeyDown;
    public bool thumbstickDown_getKeyDown;
    public bool thumbstickLeft_getKeyDown;
    public bool thumbstickRight_getKeyDown;
    public bool dpadUp_getKeyDown;
    public bool dpadDown_getKeyDown;
    public bool dpadLeft_getKeyDown;
    public bool dpadRight_getKeyDown;
    public bool rightTrigger_getKeyDown;

    /// <summary>
    /// This held group matches the just-pressed group flag for flag, nine in each.
    /// </summary>
    public bool thumbstickUp_getKey;
    public bool thumbstickDown_getKey;
    public bool thumbstickLeft_getKey;
    public bool thumbstickRight_getKey;
    public bool dpadUp_getKey;
    public bool dpadDown_getKey;
    public bool dpadLeft_getKey;
    public bool dpadRight_getKey;
    public bool rightTrigger_getKey;
}
