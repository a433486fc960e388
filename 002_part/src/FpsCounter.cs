using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour
{
	[Header("Colors")]
	public Color redColor;
	public Color greenColor;

	public Text text;
	public float timeLastUpdated = 0;
	
	void LateUpdate ()
	{
		// Reads only every half second so the number stays legible; unscaled time keeps it running
		// while the game is paused.
		if (Time.unscaledTime >= timeLastUpdated + 0.5f) // twice a second
		{
			float fps = 1 / Time.unscaledDeltaTime;
			text.text = ((int)fps) + " FPS";
			// Lerp clamps, so anything at or above 60 FPS is fully green and 30 FPS sits halfway.
			text.color = Color.Lerp(redColor, greenColor, fps / 60); // 60 is the magic number because our MacBooks' screens are 60hz
			timeLastUpdated = Time.unscaledTime;
		}
	}
}
