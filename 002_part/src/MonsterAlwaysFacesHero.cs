using UnityEngine;

public class MonsterAlwaysFacesHero : MonoBehaviour 
{
	public Monster monster;
	public Zaerie zaerie;

	public void Update () 
	{
		// While the hero is stealthed, a monster with a Zaerie assigned keeps whatever facing it
		// already has.
		if(zaerie != null && monster.hero.isStealthed)
		{
			return;
		}
		
		
		
		if(monster.monsterIsStunned.isStunned)
		{
			return;
		}
		
		
		// Turning only happens on screen and never mid flinch, so a hit pose is not flipped.
		if(monster.hero != null && monster.spriteRenderer.isVisible && !monster.isFlinching )
		{
			ObjectIsFlipping objectIsFlipping = this.GetComponent<ObjectIsFlipping>();
			Vector3 hero_position = monster.hero.transform.position;
			if(hero_position.x >= gameObject.transform.position.x)
			{
				// A flip is started only when none is running or the running one goes the other
				// way, so each frame does not restart it.
				if(!objectIsFlipping.enabled || !objectIsFlipping.flippingToPositive)
				{
					objectIsFlipping.FlipToPositive();
				}
			}
			else
			{
				if(!objectIsFlipping.enabled || objectIsFlipping.flippingToPositive)
				{
					objectIsFlipping.FlipToNegative();
				}
			}
		}
		
	}
}
