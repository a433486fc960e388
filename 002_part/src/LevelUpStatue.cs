/*
 * Runs the statue's level-up sequence when a hero turns in soul groups. StartSequence totals how
 * many red, green and purple souls to award, sends the soul groups to the statue and schedules
 * timed steps with Invoke. SpawnSoul then spawns one soul per call and reschedules itself until
 * every count is spent. isBusy and the disabled box collider mark the sequence as running until
 * the last SpawnSoul restores them.
 */
using System;
using UnityEngine;

public class LevelUpStatue : MonoBehaviour
{
	public Hero hero;

	public LevelUpStatueWing leftWing;

	public LevelUpStatueWing rightWing;

	public GameObject soulSpawnPoint;

	public GameObject soulDoorExplosionPrefab;

	public GameObject redSoulPrefab;

	public GameObject greenSoulPrefab;

	public GameObject purpleSoulPrefab;

	public int healthToGive;

	public int attackPowerToGive;

	public int passivesToGive;

	public float spawnRate;

	public bool isBusy;

	public string[] passiveStrings = null;

	public AudioSource wingsUpSound;

	public AudioSource wingsDownSound;

	public void StartSequence(Hero newHero)
	{
		// Clears pending Invoke calls on the statue and both wings, so a restarted sequence does
		// not mix with an earlier schedule.
		base.CancelInvoke();
		this.leftWing.CancelInvoke();
		this.rightWing.CancelInvoke();
		base.GetComponent<BoxCollider2D>().enabled = false;
		this.isBusy = true;
		this.hero = newHero;
		this.healthToGive = 0;
		// Each soul group adds 3 to 10 health souls (the int Range excludes 11), so two groups
		// give 6 to 20. Under the hundred-health challenge the count stays at 0.
		if (ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge)
		{
			for (int i = 0; i < this.hero.soulGroups.Count; i++)
			{
				this.healthToGive += UnityEngine.Random.Range(3, 11);
			}
		}
		this.attackPowerToGive = 0;
		// Each soul group adds 3 to 6 attack souls.
		for (int j = 0; j < this.hero.soulGroups.Count; j++)
		{
			this.attackPowerToGive += UnityEngine.Random.Range(3, 7);
		}
		if (this.hero.ui.punisher.finalPunishments.NoPurpleLevelUpVials())
		{
			this.passivesToGive = 0;
		}
		else if (!this.hero.ui.punisher.finalPunishments.NoPurpleLevelUpVials())
		{
			// The returned strings are kept because each purple soul takes its text from index 2.
			this.passiveStrings = this.hero.passives.UpgradeRandomPassive();
			this.passivesToGive = this.hero.passives.purpleSoulsToSpawn;
		}
		else
		{
			this.passivesToGive = 1;
		}
		foreach (SoulGroup soulGroup in this.hero.soulGroups)
		{
			soulGroup.GoToStatue(base.GetComponent<LevelUpStatue>());
			this.hero.soulGroupsTurnedIn++;
		}
		this.leftWing.BecomeTeal();
		this.rightWing.BecomeTeal();
		// Timeline: explosion at 1 s, wings up at 2 s, wing flap at 3 s + spawnRate, and first
		// soul at 3 s + 2 * spawnRate, so the flap comes spawnRate before the soul.
		base.Invoke("Explode", 1f);
		base.Invoke("RaiseWings", 2f);
		this.leftWing.Invoke("QuickFlap", 3f + this.spawnRate);
		this.rightWing.Invoke("QuickFlap", 3f + this.spawnRate);
		base.Invoke("SpawnSoul", 3f + this.spawnRate + this.spawnRate);
	}

	public void RaiseWings()
	{
		this.hero.ui.vm.PlaySoundEffect(this.wingsUpSound);
		this.leftWing.Raise();
		this.rightWing.Raise();
	}

	public void Explode()
	{
		UnityEngine.Object.Instantiate<GameObject>(this.soulDoorExplosionPrefab, this.soulSpawnPoint.transform.position, Quaternion.identity);
	}

	public void SpawnSoul()
	{
		LevelUpStatueSoul levelUpStatueSoul = null;
		bool flag = false;
		Vector3 position = this.soulSpawnPoint.transform.position;
		// While the statue is inactive in the hierarchy, souls spawn at the hero's soul passage
		// point instead.
		if (!base.gameObject.activeInHierarchy)
		{
			position = this.hero.soulPassagePoint.transform.position;
		}
		// Red is spent first, then green, then purple. A punishment that forbids a colour zeroes
		// its count without spawning.
		if (this.healthToGive > 0)
		{
			if (this.hero.ui.punisher.finalPunishments.NoRedLevelUpVials())
			{
				this.healthToGive = 0;
			}
			else
			{
				this.healthToGive--;
				levelUpStatueSoul = UnityEngine.Object.Instantiate<GameObject>(this.redSoulPrefab, position, Quaternion.identity).GetComponent<LevelUpStatueSoul>();
			}
			if (this.healthToGive == 0)
			{
				flag = true;
				this.PlayWingsDownSound();
				this.leftWing.BecomeGreen();
				this.rightWing.BecomeGreen();
			}
		}
		else if (this.attackPowerToGive > 0)
		{
			if (this.hero.ui.punisher.finalPunishments.NoGreenLevelUpVials())
			{
				this.attackPowerToGive = 0;
			}
			else
			{
				this.attackPowerToGive--;
				levelUpStatueSoul = UnityEngine.Object.Instantiate<GameObject>(this.greenSoulPrefab, position, Quaternion.identity).GetComponent<LevelUpStatueSoul>();
			}
			if (this.attackPowerToGive == 0)
			{
				flag = true;
				this.PlayWingsDownSound();
				this.leftWing.BecomePurple();
				this.rightWing.BecomePurple();
			}
		}
		else if (this.passivesToGive > 0)
		{
			if (this.hero.ui.punisher.finalPunishments.NoPurpleLevelUpVials())
			{
				this.passivesToGive = 0;
			}
			else
			{
				this.passivesToGive--;
				levelUpStatueSoul = UnityEngine.Object.Instantiate<GameObject>(this.purpleSoulPrefab, position, Quaternion.identity).GetComponent<LevelUpStatueSoul>();
				levelUpStatueSoul.passiveText = this.passiveStrings[2];
			}
			if (this.passivesToGive == 0)
			{
				flag = true;
			}
		}
		if (levelUpStatueSoul != null)
		{
			levelUpStatueSoul.Init(this.hero);
		}
		if (this.healthToGive > 0 || this.attackPowerToGive > 0 || this.passivesToGive > 0)
		{
			// After a colour runs out, the next soul waits 1 s instead of spawnRate. The flap goes
			// time - spawnRate ahead, which is immediate in the normal case.
			float time = (!flag) ? this.spawnRate : 1f;
			base.Invoke("SpawnSoul", time);
			this.leftWing.Invoke("QuickFlap", time - this.spawnRate);
			this.rightWing.Invoke("QuickFlap", time - this.spawnRate);
		}
		else
		{
			// All counts are spent: the vial multipliers reset, the statue can be triggered again,
			// and the wings turn grey and lower with their sound after 1 s.
			this.hero.healthVialMultiplier = 0;
			this.hero.attackVialMultiplier = 0;
			this.hero.mysteryVialMultiplier = 0;
			this.isBusy = false;
			base.GetComponent<BoxCollider2D>().enabled = true;
			this.leftWing.BecomeGrey();
			this.rightWing.BecomeGrey();
			this.leftWing.Invoke("Lower", 1f);
			this.rightWing.Invoke("Lower", 1f);
			base.Invoke("PlayWingsDownSound", 1f);
		}
	}

	public void PlayWingsDownSound()
	{
		this.hero.ui.vm.PlaySoundEffect(this.wingsDownSound);
	}
}
