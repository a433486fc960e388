/*
 * Runs one hydra boss: it keeps its target hero current, swaps body and head sprites as health
 * falls, and handles its death. Slay gives out loot, then freezes the scripted child parts (heads,
 * movers, flinches, nostrils, body bases) so they stop attacking and animating. It then turns the
 * rigid bodies into flung gibs or hides them behind puffs, and sprays blood from the spouts. Only
 * the last hydra to die, as reported by the tagged HydraManager, opens the chests and releases
 * souls. HydraBody calls UpdateSpritesForBlood and Slay when it takes damage, and HydraHead reads
 * attackSpeed and hero.
 */
using System.Text;
using UnityEngine;
using Random = UnityEngine.Random;

[System.Serializable]
public class Hydra : Boss
{
	public HydraHead head;
	public ParticleSystem bloodSplash;
	public ParticleSystem vomitExplosion;
	public SpriteRenderer[] bodySpriteRenderers;
	public Sprite[] bodySprites;
	public Sprite[] headSprites;
    /// <summary>
    /// Hex color placed around the highlighted words of this boss's combat log lines, in place of
    /// the %COLOR_ON% and %COLOR_OFF% markers.
    /// </summary>
    public static string fontColor = "#849862";
	/// <summary>
	/// Multiplier on the attack delays in HydraHead and on its jaw timings: 0.5 halves them and 1
	/// keeps them as written.
	/// </summary>
	public float attackSpeed;
	/// <summary>
	/// HydraBody compares this with 1, 2 and 3, together with the alive state of
	/// HydraManager.hydras, to decide whether this hydra may flinch without the cooldown.
	/// </summary>
	public int number;
	/// <summary>
	/// Time.time of the last cooldown-limited flinch; HydraBody allows the next such flinch only
	/// two seconds later.
	/// </summary>
	public float timeLastFlinched;

	// Use this for initialization
	public void Start()
	{
		gameObject.name = LanguageManager.GetString("Character_Hydra");
		// Read only at start, so a later change to the punishment does not change this hydra's
		// speed.
		attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1f;
	}

	public void Update()
	{
		// With more than one hero, this retargets every frame to the living hero furthest right
		// (largest x). With a single hero, or when no hero is alive, hero stays unchanged.
		if (hero.ui.gameInfo.heroes.Count > 1)
		{
			Hero closestHeroToTheRight = null;
			foreach (var candidate in hero.ui.gameInfo.heroes)
			{
				if (candidate.isAlive)
				{
					if ((closestHeroToTheRight == null) || (candidate.transform.position.x > closestHeroToTheRight.transform.position.x))
					{
						closestHeroToTheRight = candidate;
					}
				}
			}

			if (closestHeroToTheRight != null)
			{
				hero = closestHeroToTheRight;
			}
		}
	}

	public override void Slay()
	{
		base.Slay();

		StringBuilder builder = new StringBuilder();
		builder.Append(LanguageManager.GetString("Hydra_YouDestroyedHydraHead"));
		// The localized text carries color markers, which become rich-text color tags here.
		builder.Replace("%COLOR_ON%", "<color=" + Hydra.fontColor + ">");
		builder.Replace("%COLOR_OFF%", "</color>");

		hero.ui.combatLog.AddEntryWithTextures(builder.ToString(), hero.ui.combatLog.skullTexture);

		hero.stats.enemiesSlain++;
		// Set before the HydraManager check below, so HydrasAreAlive already counts this hydra as
		// dead.
		isAlive = false;
		Destroy(healthBar.gameObject);
		head.deathSound.pitch = Random.Range(0.9f, 1.1f);
		hero.ui.vm.PlaySoundEffect(head.deathSound);

		if (!hero.ui.punisher.finalPunishments.NoCoinsFromSlainEnemies())
		{
			// The total is 12 to 22 plus passive bonuses. While it is 15 or more, 10 is moved into
			// a ten-coin, so the value is kept: 27 becomes 17 and then 7, giving two 10-coins and
			// seven 1-coins, while 14 stays as fourteen 1-coins.
			int coins = Random.Range(12, 22 + 1) + Coin.GetExtraCoinsFromAllHeroPassives(hero);
			int tens = 0;

			while (coins >= 15)
			{
				tens += 1;
				coins -= 10;
			}

			GameObject lootObj = null;

			for (int i = 0; i < coins; i++)
			{
				lootObj = hero.ui.poolManager.PutCoinAtPosition(head.transform.position, 1).gameObject;
				Monster.MakeLootFly(lootObj);
			}

			for (int i = 0; i < tens; i++)
			{
				lootObj = hero.ui.poolManager.PutCoinAtPosition(head.transform.position, 10).gameObject;
				Monster.MakeLootFly(lootObj);
			}
		}

		// Hearts are withheld either by the matching punishment or during the one-hundred-health
		// challenge.
		bool noHearts = ((hero.ui.punisher.finalPunishments.NoHeartsFromSlainEnemies()) ||
			(ChallengeManager.Get().currentChallenge.type == ChallengeType.OneHundredHealthChallenge));

		if (!noHearts)
		{
			Heart heartLoot = hero.ui.poolManager.PutHeartAtPosition(head.transform.position);
			Monster.MakeLootFly(heartLoot.gameObject);
		}

		hero.ui.gameInfo.ExecuteHealthOnKillForAllHeroes();

		// Joints are disabled first so the limbs come apart once their bodies are made dynamic
		// below.
		foreach (HingeJoint2D joint in transform.GetComponentsInChildren(typeof(HingeJoint2D)))
		{
			HingeJoint2D j = (HingeJoint2D)joint.GetComponent(typeof(HingeJoint2D));
			j.enabled = false;
		}

		// Here head is the loop variable, so it means each child head and not the field.
		// Cancelling invokes drops pending vomit phases, and the jaw sprite is moved under the
		// hydra's own transform.
		foreach (HydraHead head in transform.GetComponentsInChildren(typeof(HydraHead)))
		{
			HydraHead h = (HydraHead)head.GetComponent(typeof(HydraHead));
			h.CancelInvoke();
			h.enabled = false;

			foreach (HydraHeadMover headMover in h.headMovers)
			{
				headMover.CancelInvoke();
				headMover.enabled = false;
			}

			h.jaw.sr.transform.parent = transform;
		}

		foreach (HydraHeadFlinch flinch in transform.GetComponentsInChildren(typeof(HydraHeadFlinch)))
		{
			HydraHeadFlinch f = (HydraHeadFlinch)flinch.GetComponent(typeof(HydraHeadFlinch));
			f.CancelInvoke();
			f.enabled = false;
		}

		foreach (HydraNostril nostril in transform.GetComponentsInChildren(typeof(HydraNostril)))
		{
			HydraNostril n = (HydraNostril)nostril.GetComponent(typeof(HydraNostril));
			n.CancelInvoke();
			n.enabled = false;

			ParticleSystem system = n.GetComponent<ParticleSystem>();
			// Nostril particles stop emitting new particles.
			system.enableEmission = false;
		}

		foreach (HydraBodyBase body in transform.GetComponentsInChildren(typeof(HydraBodyBase)))
		{
			HydraBodyBase b = body.GetComponent<HydraBodyBase>();
			b.CancelInvoke();
			b.enabled = false;
		}

		// With blood on, each child rigid body becomes a Gib on layer 22, is made dynamic and gets
		// thrown with a random force (x within ±500, y 300 to 500) and spin. With blood off, each
		// spot gets smoke and sparks and the part is hidden.
		foreach (Rigidbody2D body in transform.GetComponentsInChildren(typeof(Rigidbody2D)))
		{
			if (SettingsManager.Global.savedSettings.allowBlood)
			{
				body.gameObject.tag = "Gib";
				body.gameObject.layer = 22;

				float forceX = Random.Range(-500f, 500f);
				float forceY = Random.Range(300f, 500f);

				Rigidbody2D gib = body.GetComponent<Rigidbody2D>();
				gib.isKinematic = false;
				gib.mass = 2f;
				gib.angularDrag = 0.15f;
				gib.AddForce(new Vector2(forceX, forceY));
				gib.AddTorque(Random.Range(-90f, 90f));
			}
			else
			{
				ParticleManager.Global.smokePuffs.transform.position = body.transform.position;
				ParticleManager.Global.smokePuffs.Emit(30);

				ParticleManager.Global.familyFriendlyHitSparks.transform.position = body.transform.position;
				ParticleManager.Global.familyFriendlyHitSparks.Emit(45);

				body.gameObject.SetActive(false);
			}
		}

		foreach (ParticleSystem system in transform.GetComponentsInChildren(typeof(ParticleSystem)))
		{
			ParticleSystem sys = (ParticleSystem)system.GetComponent(typeof(ParticleSystem));

			// Only objects named BloodSpoutA or BloodSpoutB spray blood and the vomit burst. Every
			// other particle system stops emitting.
			if ((system.gameObject.name == "BloodSpoutA") || (system.gameObject.name == "BloodSpoutB"))
			{
				sys.Play();
				sys.Emit(Random.Range(30, 50 + 1));

				vomitExplosion.transform.position = system.transform.position;
				vomitExplosion.Emit(Random.Range(55, 75 + 1));

				GameObject bloodSplat = hero.ui.prefabMaster.CreateBloodSplat(system.transform.position);

				// CreateBloodSplat may return nothing, so the tint is applied only when a splat
				// exists.
				if (bloodSplat)
				{
					SpriteRenderer sr = bloodSplat.GetComponent<SpriteRenderer>();
					sr.color = bloodColor;
				}
			}
			else
			{
				sys.enableEmission = false;
			}
		}

		// The manager is looked up by tag on each kill, so the scene must contain an object tagged
		// HydraManager.
		HydraManager hm = GameObject.FindGameObjectWithTag("HydraManager").GetComponent<HydraManager>();

		// The fight-wide rewards run only when no hydra in the manager is alive, so only the final
		// kill reaches them.
		if (!hm.HydrasAreAlive())
		{
			OpenTreasureChests();
			hero.ui.combatLog.AddEntry(LanguageManager.GetString("Hydra_TheHydraHasBeenSlain"));
			hero.eventsCompleted++;

			foreach (var h in hero.ui.gameInfo.heroes)
			{
				// Each hero gets 6 souls plus the extra-soul passives of the hero field, not of h.
				// The first soul lands on the hydra's position, and the rest are offset by up to 1
				// unit on x and y.
				for (int i = 0; i < (6 + hero.passives.extraSouls + hero.passives.gear_extraSouls); i++)
				{
					if (i == 0)
					{
						hero.ui.poolManager.PutSoulAtPosition(transform.position, h);
					}
					else
					{
						hero.ui.poolManager.PutSoulAtPosition(transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f)), h);
					}
				}
			}

			if (hero.CanSubmitAchievements())
			{
				hero.ui.achievementHelper.SendMessage("HydraSlain");
			}
		}
	}

	/// <summary>
	/// Picks a damage stage from health/maxHealth: full health uses index 0, a ratio of at least
	/// 0.66 uses 1, at least 0.33 uses 2, and anything lower uses 3. For example, 50 of 100 gives
	/// 0.5 and index 2. Both sprite arrays need four entries, and with blood off nothing changes.
	/// </summary>
	public void UpdateSpritesForBlood()
	{
		if (SettingsManager.Global.savedSettings.allowBlood)
		{
			float percentage = (float)health / (float)maxHealth;
			Sprite theBodySprite = null;

			if (health == maxHealth)
			{
				theBodySprite = bodySprites[0];
				head.GetComponent<SpriteRenderer>().sprite = headSprites[0];
			}
			else
			{
				if (percentage >= 0.66f)
				{
					theBodySprite = bodySprites[1];
					head.GetComponent<SpriteRenderer>().sprite = headSprites[1];
				}
				else if (percentage >= 0.33f)
				{
					theBodySprite = bodySprites[2];
					head.GetComponent<SpriteRenderer>().sprite = headSprites[2];
				}
				else
				{
					theBodySprite = bodySprites[3];
					head.GetComponent<SpriteRenderer>().sprite = headSprites[3];
				}
			}

			foreach (SpriteRenderer sr in bodySpriteRenderers)
			{
				sr.sprite = theBodySprite;
			}
		}
	}
}
