/*
 * Sets the given GUIText to the localized string for stringID once, at Start.
 */
using UnityEngine;

public class EditControls_Label : MonoBehaviour
{
	public GUIText thisGuiText;
	public string stringID;
	
	void Start()
	{
		thisGuiText.text = LanguageManager.GetString( stringID );
	}
}
