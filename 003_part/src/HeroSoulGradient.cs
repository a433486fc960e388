/*
 * Each time the object is enabled, it fades the sprite's alpha from 0.2745 to 0 over 0.95 seconds
 * with SmoothStep, then deactivates itself, so the next SetActive(true) replays the fade through
 * OnEnable.
 */
using UnityEngine;

public class HeroSoulGradient : MonoBehaviour
{
	public float startTime;
	public float endTime;
	public float duration;
	public float maxAlpha;
	public SpriteRenderer spriteRenderer;

	public HeroSoulGradient(){}
	public void Awake()
	{
		duration = 0.95f;
		maxAlpha = 0.2745f;
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	public void OnEnable()
	{
		startTime = Time.time;
		endTime = startTime + duration;
	}
	
	public void Update()
	{
		float fadeProgress = (Time.time - startTime) / duration;
		Color color = spriteRenderer.color;
		color.a = Mathf.SmoothStep(maxAlpha, 0f, fadeProgress);
		spriteRenderer.color = color;

		if(Time.time >= endTime)
		{
			gameObject.SetActive(false);
		}
	}
}
