/*
 * Holds only a public reference to a GUI texture and has no behavior.
 */
using UnityEngine;

[System.Serializable]
public class ForegroundCamera : MonoBehaviour
{
    public GUITexture redOverlay;
}
