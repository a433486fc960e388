/*
 * Fades the sprite from 0.9 alpha to 0 over the 0.7 seconds after Start, then destroys the object;
 * at 0.35 seconds the alpha is 0.45.
 */
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
	
	public GameObject middle;
	public SpriteRenderer spriteRenderer;
	
	public float startTime;
	public float endTime;
	
	public void Start()
	{
		startTime = Time.time;
		endTime = startTime + 0.7f;
	}
	
	public void Update()
	{
		if (Time.time >= endTime)
		{
			Destroy(gameObject);
		}
		else
		{
			Color color = spriteRenderer.color;
			color.a = Mathf.SmoothStep(0.9f,0f,(Time.time - startTime)/(endTime-startTime));
			spriteRenderer.color = color;
		}
	}
	
}
