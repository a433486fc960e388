/*
 * Runs an ogre that holds a bottle, spots the nearest hero and throws the bottle. Init copies the
 * level's ogre stats into the Monster and parents the first bottle to the right arm. Each frame
 * while on screen, Update picks a target hero and tracks whether it is in view. It switches the
 * sibling patrolling, facing, holding and throwing components on or off to match. Throws start in
 * BeginThrowing, which hands control to OgreIsThrowingBottle. The ogre turns itself off while a
 * throw is scheduled or while off screen; EnableOgre and OnBecameVisible turn it back on.
 */
using UnityEngine;

public class Ogre : MonoBehaviour 
{
	public static float throwDelay = 3.0f;
	public static string fontColor = "#a061da";

	public Monster monster;
	public GameObject bottlePrefab;
	public OgreBottle bottle;
	public GameObject bottleSpawnPoint;
	public GameObject rightShoulder;
	public GameObject leftShoulder;
	public GameObject leftArm;
	public GameObject rightArm;

	public Vector3 rightShoulderDefaultLocalEulerAngles;
	public Vector3 leftShoulderDefaultLocalEulerAngles;

	public float leftArmDefaultLocalYScale;

	public Hero hero;

	public float timeLastExclaimed;

	public bool canSeeHero;
	public float timeLastSawHero;
	public SpriteRenderer spriteRenderer;

	/// <summary>
	/// Set when a bottle leaves the hand. Unity's overloaded == reports a destroyed bottle as null,
	/// so the next throw waits until this bottle has exploded or been destroyed.
	/// </summary>
	public OgreBottle lastBottleThrown;
	public float timeLastBottleThrown;

	public AudioSource bottleThrowSound;

	/// <summary>
	/// Multiplier on every throw delay and animation length: 1.0 normally, 0.5 when enemies attack
	/// twice as fast, which halves each wait.
	/// </summary>
	public float attackSpeed;

	public void Init(Hero newHero)
	{
		gameObject.name = LanguageManager.GetString("Character_Ogre");
		hero = newHero;

		// stop arm from sticking up too high and clipping through head
		leftArmDefaultLocalYScale = 0.85f;
		Vector3 eulerAngles = leftArm.transform.localScale;
		eulerAngles.y = leftArmDefaultLocalYScale;
		leftArm.transform.localScale = eulerAngles;

		// Lets the first throw happen at once: with attackSpeed 1.0 the check needs Time.time >=
		// -3 + 3 = 0, and with 0.5 it needs Time.time >= -1.5.
		timeLastBottleThrown = -throwDelay;
		MonsterStats ogreStats = hero.levelCreator.ogreStats;
		monster.baseDamage = ogreStats.damage;
		// Health grows with the number of heroes, e.g. 20 base health with 2 heroes gives 40.
		monster.maxHealth = ogreStats.health * hero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;

		attackSpeed = (hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1.0f);

		// Must run after baseDamage is set, because the bottle copies it as its damage.
		SpawnBottle();
	}
	
	public void SpawnBottle()
	{
		// Only creates a bottle when the hand is empty; LetGo clears the field at release so this
		// makes a new one.
		if (bottle == null)
		{
			bottle = PoolManager.Global.GetOgreBottle();
			bottle.Init(hero);
			bottle.ogre = this;
			bottle.damage = monster.baseDamage;
			bottle.transform.parent = rightArm.transform;
			bottle.transform.rotation = Quaternion.identity;
			bottle.transform.position = bottleSpawnPoint.transform.position;
		}
	}

	public void Update()
	{
		// A stunned ogre freezes all sight and throw logic, including retargeting.
		if (monster.monsterIsStunned.isStunned)
		{
			return;
		}

		if (spriteRenderer.isVisible)
		{
			// in multiplayer, the ogre should follow the nearest visible hero
			if (hero.ui.gameInfo.heroes.Count > 1)
			{
				Hero newHero = null;
				// 0 means no candidate found yet, so the first living hero in view is taken, and
				// later ones replace it only if closer.
				float closestDistance = 0.0f;
				for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
				{
					Hero candidate = hero.ui.gameInfo.heroes[i];
					if (candidate.isAlive && candidate.IsInViewFromPosition(transform.position))
					{
						float distance = Vector2.Distance(candidate.transform.position, transform.position);
						if (closestDistance == 0.0f || distance < closestDistance)
						{
							newHero = candidate;
							closestDistance = distance;
						}
					}
				}

				if (newHero != null && hero != newHero)
				{
					hero = newHero;
					monster.hero = hero;
				}
			}

			bool isInViewFromOgre = hero.IsInViewFromPosition(transform.position);
			if (isInViewFromOgre)
			{
				timeLastSawHero = Time.time;
				if (GetComponent<MonsterIsPatrolling>().enabled)
				{
					GetComponent<MonsterIsPatrolling>().enabled = false;
				}
			}

			// First sighting only counts once the held bottle is on screen too; then patrolling
			// stops and the ogre turns to face the hero.
			if (isInViewFromOgre && !canSeeHero)
			{
				if (bottle != null && bottle.mainSpriteRenderer.isVisible)
				{
					canSeeHero = true;

					CancelInvoke();
					monster.Exclaim();

					GetComponent<MonsterIsPatrolling>().enabled = false;
					GetComponent<MonsterIsPatrolling>().isTurning = false;
					GetComponent<MonsterIsPatrolling>().CancelInvoke();
					GetComponent<MonsterAlwaysFacesHero>().enabled = true;
					// Throws only if no bottle is in flight and the cooldown has passed, e.g. 3 s
					// after the last throw at normal speed or 1.5 s at double speed. The ogre then
					// disables itself until EnableOgre runs 0.6 × attackSpeed s later.
					if (lastBottleThrown == null && Time.time >= timeLastBottleThrown + throwDelay * attackSpeed)
					{
						CancelInvoke();
						Invoke("BeginThrowing", Random.Range(0.5f, 0.7f) * attackSpeed);
						Invoke("EnableOgre", 0.6f * attackSpeed);
						GetComponent<Ogre>().enabled = false;
					}
				}
			}
			else if (!isInViewFromOgre && canSeeHero)
			{
				canSeeHero = false;
				GetComponent<MonsterAlwaysFacesHero>().enabled = false;
			}
			else if (!GetComponent<MonsterIsPatrolling>().enabled && !isInViewFromOgre && !canSeeHero && timeLastSawHero > 0.0f && Time.time >= timeLastSawHero + 2.0f && !GetComponent<MonsterIsPatrolling>().isTurning)
			{
				CancelInvoke();
				GetComponent<MonsterIsPatrolling>().enabled = true;
			}
			else if (isInViewFromOgre && canSeeHero && GetComponent<OgreIsHoldingBottle>().enabled && lastBottleThrown == null && Time.time >= timeLastBottleThrown + throwDelay * attackSpeed)
			{
				BeginThrowing();
			}
		}
		else
		{
			// Off screen the ogre stops updating; OnBecameVisible turns it back on.
			GetComponent<Ogre>().enabled = false;
		}
	}

	public void BeginThrowing()
	{
		GetComponent<OgreIsHoldingBottle>().enabled = false;
		GetComponent<OgreIsThrowingBottle>().enabled = true;
	}

	public void OnBecameVisible()
	{
		// Resets to the unaware, patrolling, bottle-holding state, so a hero must be spotted again
		// before a throw.
		if (!enabled)
		{
			enabled = true;
		}

		canSeeHero = false;
		GetComponent<MonsterAlwaysFacesHero>().enabled = false;

		if (!GetComponent<MonsterIsPatrolling>().enabled)
		{
			GetComponent<MonsterIsPatrolling>().enabled = true;
		}

		if (!GetComponent<OgreIsHoldingBottle>().enabled)
		{
			GetComponent<OgreIsHoldingBottle>().enabled = true;
		}
	}
	
	public void EnableOgre()
	{
		// Skips re-enabling if the ogre left the screen during the throw delay.
		if (spriteRenderer.isVisible)
		{
			enabled = true;
		}
	}
}
