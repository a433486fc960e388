/*
 * Start makes the text transparent and, after a quarter of duration, starts a timer of length
 * duration; with a duration of 2, the timer starts at 0.5 seconds.
 */
using UnityEngine;

public class LoadingTextAndroid : MonoBehaviour
{
	
	public GUIText text;
	public SmoothStepHelper ssh;
	public Color origColor;
	public float duration;
	
	public bool showing;
	
	public void Start()
	{
		origColor = text.color;
		Color color = text.color;
		color.a = 0f;
		text.color = color;
		
		Invoke("ShowText", duration * 0.25f);
	}
	
	public void ShowText()
	{
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		showing = true;
	}
	
}
