using UnityEngine;

/// <summary>
/// A ghostly copy of the quest giver met in the dungeon. Talking to her runs HealHero, which marks
/// her as talked to, plays fadeSound and lets her float away.
/// </summary>
public class QuestGiverApparition : MonoBehaviour
{
	public Hero hero;
	public bool hasBeenTalkedTo;
	public AudioSource fadeSound;

	public void Init(Hero newHero)
	{
		hero = newHero;
		hasBeenTalkedTo = false;
	}
}
