using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Screen with one column per co-op player. While it shows, the pause menu stays closed; the
/// pause, back or confirm action closes it again, though not on the frame it was opened.
/// </summary>
public class PlayerColumnManager : MonoBehaviour
{
	public Hero hero;
	public List<PlayerColumn> columns = new List<PlayerColumn>();
	public int frameShown;

	public void ShowColumns(Hero newHero)
	{
		hero = newHero;
		frameShown = Time.frameCount;
		foreach (PlayerColumn column in columns)
		{
			column.UpdateText();
		}
		gameObject.SetActive(true);
	}

	public void Update()
	{
		if (Time.frameCount == frameShown)
		{
			return;
		}
		if (HeroInput.GetActionDown(MimAction.Pause, hero) || HeroInput.GetActionDown(MimAction.GoBack, hero) || HeroInput.GetActionDown(MimAction.Confirm, hero))
		{
			gameObject.SetActive(false);
		}
	}
}
