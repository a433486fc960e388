/*
 * Plays the cork's own AudioSource through the hero's vm on every 2D collision, using the hero set
 * by Init.
 */
using UnityEngine;

public class LevelUpVialCork : MonoBehaviour
{
	public Hero hero;
	
	public void Init(Hero newHero)
	{
		hero = newHero;
	}
	
	public void OnCollisionEnter2D(Collision2D coll)
	{
		hero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());
	}
}
