/*
 * A soul that accelerates toward its hero every physics step. Within 0.5 units it plays collection
 * effects, credits a soul if the hero is alive and returns itself to a pool. When the count
 * reaches maxSouls it levels the hero up: it restores health, flags a weapon chest, spawns or
 * counts a soul group, queues an enemy stat increase and raises the soul cap. Init must run before
 * FixedUpdate, which reads hero.
 */
using System.Text;
using UnityEngine;

public class Soul : MonoBehaviour {
	public ParticleSystem mainParticles, trailParticles;
	public Hero hero;
	public float speed;
	public GameObject levelUpExplosionPrefab;

	public void Init(Hero newHero) {
		hero = newHero;
		hero.ui.vm.PlaySoundEffect(hero.ui.soundHelper.soulSpawnSound);
		speed = 2f;
		mainParticles.Clear();
		trailParticles.Clear();
		gameObject.SetActive(true);
	}

	public virtual void FixedUpdate() {
		// After pooling, the movement steps at the end of the method still run in the same call.
		if (Vector3.Distance(GetComponent<Rigidbody2D>().position, hero.GetComponent<Rigidbody2D>().position) <= 0.5f) {
			hero.soulDust.Emit(20);
			hero.soulDustSound.pitch = Random.Range(0.8f, 1f);
			hero.ui.vm.PlaySoundEffect(hero.soulDustSound);

			// Deactivating and then reactivating the gradient object makes it run its enable
			// handling again.
			hero.soulGradient.gameObject.SetActive(false);
			hero.soulGradient.gameObject.SetActive(true);

			CombatLog combatLog = hero.ui.combatLog;

			if (hero.isAlive) {
				StringBuilder sb = new StringBuilder();
				sb.Append(LanguageManager.GetString("Soul_YouCollectedASoul"));
				sb.Replace("%COLOR_START%", "<color=" + fontColor + ">");
				sb.Replace("%COLOR_END%", "</color>");
				hero.ui.combatLog.AddEntryWithTextures(
					sb.ToString(),
					combatLog.soulTexture,
					combatLog.plusTexture,
					combatLog.soulTexture
				);

				hero.souls += 1;
				hero.stats.soulsEarned += 1;
				HeroCollectablesText.UpdateSoulText(hero);

				hero.ui.soulIconGlow.Execute();

				FloatingText.CreateFloatingText(transform.position, "+1 " + LanguageManager.GetString("Soul_Soul"),
					FloatingText.SoulColor, FloatingText.SoulFontSize, hero);

				if (hero.souls >= hero.maxSouls) {
					hero.level += 1;

					if (ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge) {
						// Only the missing health is counted; at 70 of 100 this adds 30.
						hero.stats.healthRecovered += (hero.maxHealth - hero.health);
						hero.health = hero.maxHealth;
					}
					hero.vibrator.AddVibration(0.45f, 0.3f);

					if (ChallengeManager.Get().currentChallenge.type != ChallengeType.ShieldChallenge) {
						hero.needToSpawnChestWithWeapon = true;
					}

					Punishments punishments = hero.ui.punisher.finalPunishments;
					// When no vial of any color remains, no soul group is spawned and the level up
					// is only counted in soulGroupsTurnedIn.
					bool vialsAreMaxed = punishments.NoRedLevelUpVials() && punishments.NoGreenLevelUpVials() && punishments.NoPurpleLevelUpVials();
					if (vialsAreMaxed) {
						hero.soulGroupsTurnedIn += 1;
					} else {
						SoulGroup soulGroup = Instantiate(hero.ui.prefabMaster.soulGroup, hero.transform.position, Quaternion.identity).GetComponent<SoulGroup>(); soulGroup.Init(hero);
						hero.soulGroups.Add(soulGroup);
					}

					LevelCreator levelCreator = hero.levelCreator;
					// Queues the room one past all created rooms plus those cleared in the
					// previous game; with 4 created and 2 earlier, that is room 7.
					levelCreator.roomNumbersToLevelUpEnemyStats.Add(levelCreator.roomsCreated.Count + levelCreator.roomsClearedInPreviousGame + 1);

					if (hero.soulGroups.Count > 0) {
						hero.ui.combatLog.AddEntryWithTextures(LanguageManager.GetString("Soul_YouHaveEarnedEnoughSoulsToLevelUp"),
							hero.ui.combatLog.soulTexture, null, null
						);
					}
					hero.ui.combatLog.AddEntryWithTextures(LanguageManager.GetString("Soul_YourHealthRestoredToFull"),
						hero.ui.combatLog.heartTexture, null, null
					);

					hero.ui.levelUpSoulExplosion.Execute(hero);
					hero.souls = 0;
					// The cap rises only after the count has been reset to zero.
					hero.maxSouls += Hero.maxSoulsIncrement;

					hero.ui.maxSoulsIncreasedSparkles.Emit(40);

					if (hero.ui.gameInfo.heroes.Count == 1) {
						HeroCollectablesText.UpdateSoulText(hero);
					}

					GameObject soulLevelUpExplosion = Instantiate(levelUpExplosionPrefab, hero.transform.position, Quaternion.identity);
					soulLevelUpExplosion.transform.parent = hero.transform;
					soulLevelUpExplosion.GetComponent<SoulLevelUpExplosion>().Init(hero);

					hero.soulDust.Emit(40);

					if (!vialsAreMaxed) {
						hero.ui.collectablesText.SetInstructionText(LanguageManager.GetString("Soul_ToSpendYourSoulsFindAStatue"));
						hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
						hero.Invoke("PlaySoulsAreMaxedOutAudio", 1.5f);
					}

					hero.ui.gameInfo.heroes[0].homeTownMerchant.needToReinit = true;
				}
			}

			PooledObject pooled = GetComponent<PooledObject>();
			if (pooled == null) {
				pooled = gameObject.AddComponent<PooledObject>();
			}
			pooled.AddToPool();
		}

		// Scaling velocity by 0.9 times the step length, about 0.018 at 0.02 second steps, nearly
		// cancels physics motion, so MoveTowards drives the soul.
		GetComponent<Rigidbody2D>().velocity *= 0.9f * Time.fixedDeltaTime;
		GetComponent<Rigidbody2D>().position = Vector3.MoveTowards(GetComponent<Rigidbody2D>().position, hero.GetComponent<Rigidbody2D>().position, speed * Time.fixedDeltaTime);
		// Speed starts at 2 and grows by 5 per second, so after one second the soul moves 7 units
		// per second.
		speed = speed + 5f * Time.fixedDeltaTime;
	}

	public static string fontColor = "#8aeffe";
}
