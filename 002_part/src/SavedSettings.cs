/*
 * Serializable player settings. The mobile movement anchor is stored as two floats and read as a
 * Vector2. SettingsManager replaces either float below 0.01 with these defaults.
 */
using UnityEngine;

[System.Serializable]
public class SavedSettings
{
    public Vector2 MobileStaticMovementPosition
    {
        get
        {
            return new Vector2(mobileStaticMovementPositionX, mobileStaticMovementPositionY);
        }
    }
    public MobileMovementTouchType mobileMovementTouchType;
    public Language language;
    public bool languageHasBeenSet;
    public bool lockCursorToWindow = true;
    public bool allowBlood = true;

    public float mobileStaticMovementPositionX = 0.18f;
    public float mobileStaticMovementPositionY = 0.25f;
}
