using UnityEngine;

/// <summary>
/// Line shown over the black screen between rooms. It hides itself after 2.5 s, just before the
/// next room is built.
/// </summary>
public class IntermissionText : MonoBehaviour
{
	public GUIText text;

	public void ShowText(string newText)
	{
		text.text = newText;
		gameObject.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", 2.5f);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
