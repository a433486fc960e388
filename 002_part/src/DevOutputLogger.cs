/*
 * Only holds inspector references, a fade duration, a state and a timer; it defines no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevOutputLogger : MonoBehaviour 
{
	[Header("DevOutputLogger")]
	public Canvas canvas;
	public Text output;
	public Transform uiContainer;
	public CanvasGroup canvasGroup;

	public float fadeDuration;
	public DevOutputLoggerState state;
	public Timer timer = new Timer ();
}
