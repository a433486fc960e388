/*
 * Holds a GUIText and a UI Text reference, set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontChanger : MonoBehaviour
{
	private void Awake()
	{
	}

	[Header("Font Changer")]
	public GUIText thisGuiText;

	public Text thisCanvasText;
}
