/*
 * Init turns on the glow and every eye sprite, then registers this object with the hero's level
 * creator for the current level.
 */
using System.Collections.Generic;
using UnityEngine;

public class EliteMonster : MonoBehaviour
{
	public void Init(Hero hero)
	{
		this.glow.gameObject.SetActive(true);
		foreach (SpriteRenderer spriteRenderer in this.eyes)
		{
			spriteRenderer.gameObject.SetActive(true);
		}
		hero.levelCreator.AddToCurrentLevel(base.gameObject);
	}

	public SpriteRenderer glow;

	public List<SpriteRenderer> eyes = new List<SpriteRenderer>();
}
