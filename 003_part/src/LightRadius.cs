/*
 * Flickers the sprite's alpha each frame within 0.02 of its starting value, always measured from
 * origAlpha so it never drifts.
 */
using System;
using UnityEngine;

public class LightRadius : MonoBehaviour
{
	public float origAlpha;
	public SpriteRenderer spriteRenderer;

	public LightRadius(){}
	public void Start()
	{
		origAlpha = spriteRenderer.color.a;
	}
	
	public void Update()
	{
		Color color = spriteRenderer.color;
		color.a = origAlpha + UnityEngine.Random.Range(-0.02f, 0.02f);
		spriteRenderer.color = color;
	}
}
