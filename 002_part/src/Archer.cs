using UnityEngine;

/// <summary>
/// Bowman: on spotting a hero it aims its bow arm, pulls the arrow back and looses it along its
/// line of sight, then regrows the arrow on the bow for the next shot. Off screen it counts as a
/// hidden archer of the current room.
/// </summary>
public class Archer : MonoBehaviour
{
	public static string fontColor = "#c9a46b";

	public Monster monster;
	public GameObject leftShoulder;
	public GameObject fakeArrow;
	public ArcherIsAimingAtHero isAimingAtHero;
	public ArcherIsPullingBack isPullingBack;
	public Vector3 leftShoulderDefaultLocalEulers;
	public Hero hero;
	public bool canSeeHero;
	public float timeLastSawHero;
	public SpriteRenderer spriteRenderer;
	public float attackSpeed;
	public AudioSource takingDamageAudioSource;
	public AudioSource shootSound;
	public MonsterIsPatrolling monsterIsPatrolling;

	public void Init(Hero newHero)
	{
		hero = newHero;
		gameObject.name = LanguageManager.GetString("Character_Archer");
		canSeeHero = false;
		timeLastSawHero = 0f;
		// The prefab's pose is the resting pose that ResetArmPositions returns to.
		leftShoulderDefaultLocalEulers = leftShoulder.transform.localEulerAngles;

		MonsterStats stats = hero.levelCreator.archerStats;
		monster.baseDamage = stats.damage;
		// Health scales with the hero count, e.g. 10 health with 2 heroes gives 20.
		monster.maxHealth = stats.health * hero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
		attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1f;
	}

	public void Update()
	{
		if (monster.monsterIsStunned.isStunned)
			return;
		if (!spriteRenderer.isVisible)
			return;

		// With several heroes, target the nearest living one in view; a distance of 0 means none
		// found yet.
		if (hero.ui.gameInfo.heroes.Count > 1)
		{
			Hero closestHero = null;
			float closestDistance = 0f;
			foreach (Hero h in hero.ui.gameInfo.heroes)
			{
				if (h.isAlive && h.IsInViewFromPosition(transform.position))
				{
					float distance = Vector2.Distance(h.transform.position, transform.position);
					if (closestDistance == 0f || distance < closestDistance)
					{
						closestHero = h;
						closestDistance = distance;
					}
				}
			}
			if (closestHero != null && hero != closestHero)
			{
				hero = closestHero;
				monster.hero = hero;
			}
		}

		bool canNowSeeHero = hero.IsInViewFromPosition(transform.position);
		if (canNowSeeHero)
			timeLastSawHero = Time.time;

		// Only the frame the hero comes into view starts the aim, pull and shoot cycle.
		if (canNowSeeHero && !canSeeHero)
		{
			canSeeHero = true;
			CancelInvoke();
			monster.Exclaim();
			monsterIsPatrolling.enabled = false;
			monsterIsPatrolling.isTurning = false;
			monsterIsPatrolling.CancelInvoke();
			GetComponent<MonsterAlwaysFacesHero>().enabled = true;
			isAimingAtHero.enabled = true;
			Invoke("PullBack", Random.Range(0.5f, 1f) * attackSpeed);
		}
		else if (!canNowSeeHero && canSeeHero)
		{
			canSeeHero = false;
			GetComponent<MonsterAlwaysFacesHero>().enabled = false;
		}
		else if (!monsterIsPatrolling.enabled && !canNowSeeHero && !canSeeHero && timeLastSawHero > 0f && Time.time >= timeLastSawHero + 2f && !monsterIsPatrolling.isTurning)
		{
			// Two seconds without a sighting lowers the bow and resumes the patrol.
			CancelInvoke();
			ResetArmPositions();
			monsterIsPatrolling.enabled = true;
		}
	}

	public void PullBack()
	{
		if (canSeeHero)
		{
			isPullingBack.enabled = true;
			// The pull takes 0.75 seconds; the arrow is loosed as it ends.
			Invoke("Shoot", 0.75f);
		}
	}

	public void Shoot()
	{
		if (!canSeeHero || !gameObject.activeInHierarchy)
			return;

		fakeArrow.SetActive(false);
		shootSound.pitch = Random.Range(0.9f, 1.1f);
		hero.ui.vm.PlaySoundEffect(shootSound);

		// The arrow flies along the first line from the bow: a block in the way stops it. Mask
		// 8193 is layers 0 (blocks) and 13 (heroes).
		Vector3 from = fakeArrow.transform.position;
		RaycastHit2D hit = Physics2D.Raycast(from, (hero.transform.position - from).normalized, Mathf.Infinity, 8193);
		if (hit && hit.transform.gameObject.CompareTag("Hero"))
		{
			Hero target = hit.transform.GetComponent<Hero>();
			if (target.CanTakeDamage())
			{
				// A raised shield facing the archer halves the hit, rounded up: 5 becomes 3.
				int damage = target.CanBlockExplosion(transform.position) ? Mathf.CeilToInt(monster.baseDamage * 0.5f) : monster.baseDamage;
				int damageTaken = target.DealDamage(damage, ElementType.Physical);
				FloatingText.CreateFloatingText(target.transform.position, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, target);
				target.ui.archerKnockbackSparks.transform.position = hit.point;
				target.ui.archerKnockbackSparks.Emit(20);
				target.GetComponent<Rigidbody2D>().AddForce(new Vector2((target.transform.position.x >= transform.position.x) ? 150f : -150f, 100f));

				CombatLog log = target.ui.combatLog;
				string text = "<color=" + fontColor + ">" + gameObject.name + "</color>'s arrow hit you for " + damageTaken + " damage.";
				log.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(text), log.archerTexture, log.archerArrowTexture, log.heroTextureLeft);
			}
		}

		Invoke("Reload", 0.4f * attackSpeed);
		Invoke("PullBack", Random.Range(1.5f, 2.5f) * attackSpeed);
	}

	public void Reload()
	{
		fakeArrow.GetComponent<ArcherArrowFake>().BeginReloading();
	}

	/// <summary>
	/// Lowers the bow: aiming and pulling stop, the shoulder returns to rest and the arrow sits back
	/// on the string.
	/// </summary>
	public void ResetArmPositions()
	{
		isAimingAtHero.enabled = false;
		isPullingBack.enabled = false;
		leftShoulder.transform.localEulerAngles = leftShoulderDefaultLocalEulers;
		Vector3 arrowPosition = fakeArrow.transform.localPosition;
		arrowPosition.x = ArcherArrowFake.origLocalPositionX;
		fakeArrow.transform.localPosition = arrowPosition;
		if (!fakeArrow.activeSelf)
			Reload();
	}

	public void OnBecameVisible()
	{
		RemoveFromCurrentRoomHiddenArchersList();
		canSeeHero = false;
		GetComponent<MonsterAlwaysFacesHero>().enabled = false;
		enabled = true;
	}

	public void OnBecameInvisible()
	{
		// Pending shots are dropped so nothing is loosed from off screen.
		CancelInvoke();
		ResetArmPositions();
		if (monster.isAlive && hero.levelCreator.CurrentRoom != null)
			hero.levelCreator.CurrentRoom.AddArcherToHiddenArchersList(this);
	}

	public void RemoveFromCurrentRoomHiddenArchersList()
	{
		if (hero.levelCreator.CurrentRoom != null)
			hero.levelCreator.CurrentRoom.hiddenArchers.Remove(this);
	}

	public void OnDisable()
	{
		CancelInvoke();
		canSeeHero = false;
	}
}
