/*
 * Randomly sorts the sprite in front of or behind its neighbours and shifts both it and its shadow
 * vertically to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LayerVerticalOffset : MonoBehaviour
{
	public Shadow shadow;
	
	public SpriteRenderer spriteRenderer;

	public LayerVerticalOffset(){}
	public void Start()
	{
		List<int> orderChoices = new List<int>();
		orderChoices.Add(-3);
		orderChoices.Add(-2);
		orderChoices.Add(-1);
		orderChoices.Add(1);
		orderChoices.Add(2);
		orderChoices.Add(2);
		// Indices 0 to 5 cover all six entries, so 2 is twice as likely and 0 never occurs; order
		// -3 moves up 0.3, and order 2 moves down 0.2.
		int order = orderChoices[UnityEngine.Random.Range(0, 6)];
		float yOffset = 0.1f * -(float)order;

		spriteRenderer.sortingOrder = order;

		Vector3 position = spriteRenderer.transform.position;
		position.y += yOffset;
		spriteRenderer.transform.position = position;
		shadow.y += yOffset;
	}
}
