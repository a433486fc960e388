/*
 * Each frame writes every current touch's phase, one per line; the text is empty when there are no
 * touches.
 */
using UnityEngine;

public class TouchscreenDebugger : MonoBehaviour {

	public UnityEngine.UI.Text textComponent;

	// Update is called once per frame
	void Update ()
	{
		string textString = string.Empty;

		foreach( Touch thisTouch in Input.touches )
		{
			textString += thisTouch.phase.ToString() + "\n";
		}

		textComponent.text = textString;
	}	
}
