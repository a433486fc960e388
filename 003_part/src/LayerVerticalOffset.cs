using System;
using System.Collections.Generic;
using UnityEngine;

public class LayerVerticalOffset : MonoBehaviour
{
	public Shadow shadow;
	
	public SpriteRenderer spriteRenderer;

	public LayerVerticalOffset(){}
	/// <summary>
	/// Picks a random sorting order and shifts the sprite and its shadow to match.
	/// </summary>
	public void Start()
	{
		List<int> list = new List<int>();
		list.Add(-3);
		list.Add(-2);
		list.Add(-1);
		list.Add(1);
		list.Add(2);
		// Two appears twice, so it is picked twice as often.
		list.Add(2);
		int order = list[UnityEngine.Random.Range(0, 6)];
		// Higher order moves the sprite down; order 2 gives -0.2.
		float num = 0.1f * -(float)order;

		spriteRenderer.sortingOrder = order;

		Vector3 position = spriteRenderer.transform.position;
		position.y += num;
		spriteRenderer.transform.position = position;
		shadow.y += num;
	}
}
