/*
 * Fields for an on-screen save indicator: a static Global reference, the hero, saver state, a
 * real-time timer, canvas and legacy GUI elements, and private original and null colors. No
 * behaviour is defined here.
 */
using UnityEngine;
using System.Xml.Serialization;
public class WiiUDataSaver : MonoBehaviour
{
	public static WiiUDataSaver Global;
	[Header("Hero")]
	public Hero hero;
	[Header("Saver state")]
	public WiiUDataSaverState saverState;
	[Header("Timer")]
	public SmoothStepHelperRealTime timer;
	[Header("Canvas Components")]
	public CanvasGroup canvasGroup;
	public UnityEngine.UI.Text textComponent;
	[Header("GUI Elements")]
	public GUITexture background;
	public GUIText wordText;
	public GUIText iconText;
	[Header("Time Last Saved")]
	public float timeLastSaved;
	Color textOrigColor;
	Color backgroundOrigColor;
	Color textNullColor;
	Color backgroundNullColor;
	[Header("Is Forced")]
	public bool isForced;
}
