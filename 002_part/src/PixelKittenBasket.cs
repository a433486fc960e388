using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The basket of kittens beside the cat lady. The top row empties first, then the bottom row; an
/// empty bottom row means no kitten is left to sacrifice. Each sacrifice gives +10 max health and
/// refills health, the same rule a quick restart or a loaded game replays.
/// </summary>
public class PixelKittenBasket : MonoBehaviour
{
	public Hero hero;
	public List<GameObject> topRowKittens = new List<GameObject>();
	public List<GameObject> bottomRowKittens = new List<GameObject>();

	public void Init(Hero newHero)
	{
		hero = newHero;
	}

	/// <summary>
	/// Removes kittens already sacrificed in the run being resumed; the heroes' counts and health
	/// are restored by the caller.
	/// </summary>
	public void DestroyKittensFromResumingGame(int kittensToDestroy)
	{
		for (int i = 0; i < kittensToDestroy; i++)
		{
			if (!DestroyNextKitten())
			{
				break;
			}
		}
	}

	/// <summary>
	/// The hero's Interact press at the basket; the sacrifice the cat lady's lines describe.
	/// </summary>
	public void SacrificeKitten(Hero sacrificingHero)
	{
		if (!DestroyNextKitten())
		{
			return;
		}
		// Every hero shares the sacrifice, as a quick restart gives each of them the same count.
		foreach (Hero h in sacrificingHero.ui.gameInfo.heroes)
		{
			h.kittensSacrificed++;
			h.maxHealth += 10;
			h.health = h.maxHealth;
		}
	}

	public bool DestroyNextKitten()
	{
		List<GameObject> row = (topRowKittens.Count > 0) ? topRowKittens : bottomRowKittens;
		if (row.Count == 0)
		{
			return false;
		}
		GameObject kitten = row[row.Count - 1];
		row.RemoveAt(row.Count - 1);
		Destroy(kitten);
		return true;
	}
}
