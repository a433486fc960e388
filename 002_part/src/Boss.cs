/*
 * Shared behaviour for bosses built on Creature. It rumbles every hero's controller on a kill and
 * drops one health globe once the boss falls to half health. It also unlocks the chests the boss
 * guards, pays out kill loot and names the boss by its Hydra or Jazza component.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class Boss : Creature
{
	public virtual void Slay()
	{
		foreach (Hero hero in this.hero.ui.gameInfo.heroes)
		{
			hero.vibrator.AddVibration(0.4f, 0.2f);
		}
	}

	public void DropHalfwayHealthGlobeIfNeeded()
	{
		// All four conditions must hold: the punishments allow globes, the current challenge is
		// not the one-hundred-health challenge, health is at or below half (500 of 1000 counts)
		// and no globe has been given yet. Because of the last flag, calling this after every hit
		// drops at most one globe.
		if (!this.hero.ui.punisher.finalPunishments.NoHealthGlobesFromSlainEnemies() && ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge && (float)this.health <= (float)this.maxHealth * 0.5f && !this.hasGivenHalfwayHealthGlobe)
		{
			this.hasGivenHalfwayHealthGlobe = true;
			Hydra hydra = (Hydra)base.GetComponent(typeof(Hydra));
			// A hydra drops the globe at its head; any other boss drops it at its own position.
			Vector3 position = (!(hydra != null)) ? base.transform.position : hydra.head.transform.position;
			HealthGlobe healthGlobe = this.hero.ui.poolManager.PutHealthGlobeAtPosition(position);
			Monster.MakeLootFly(healthGlobe.gameObject, null);
		}
	}

	public void OpenTreasureChests()
	{
		if (this.treasureChests.Count > 0)
		{
			foreach (TreasureChest treasureChest in this.treasureChests)
			{
				// Unlocking a chest stops the boss particle stream, bursts 100 finale particles,
				// plays the chest's sound and shows its glow.
				treasureChest.lockedByBoss = false;
				treasureChest.bossParticles.enableEmission = false;
				treasureChest.bossParticlesFinale.Emit(100);
				this.hero.ui.vm.PlaySoundEffect(treasureChest.unbossedSound);
				treasureChest.unbossedGlow.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// A slain boss's share: the kill counted and logged with its portrait, its health bar gone, its
	/// chests opened, and its loot dropped: 12 to 22 coins at coinPosition, as a hydra drops, with
	/// every full ten paid as one 10-coin; every hero gets six souls plus the slayer's extra souls,
	/// the first on the boss and the rest scattered within a unit.
	/// </summary>
	public void LogKillAndDropLoot(string coloredName, Texture portrait, Vector3 coinPosition)
	{
		hero.stats.enemiesSlain++;
		hero.eventsCompleted++;

		StringBuilder sb = new StringBuilder();
		sb.Append(LanguageManager.GetString("Combat_MonsterNameHasBeenSlain"));
		sb.Replace("%MONSTER_NAME%", coloredName);
		hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), hero.ui.combatLog.skullTexture, portrait, hero.ui.combatLog.skullTexture);

		if (healthBar != null)
			Destroy(healthBar.gameObject);
		OpenTreasureChests();

		if (!hero.ui.punisher.finalPunishments.NoCoinsFromSlainEnemies())
		{
			int coins = UnityEngine.Random.Range(12, 22 + 1) + Coin.GetExtraCoinsFromAllHeroPassives(hero);
			// For example, 27 coins fly out as two 10-coins and then seven 1-coins.
			for (; coins >= 10; coins -= 10)
				Monster.MakeLootFly(hero.ui.poolManager.PutCoinAtPosition(coinPosition, 10).gameObject);
			for (int i = 0; i < coins; i++)
				Monster.MakeLootFly(hero.ui.poolManager.PutCoinAtPosition(coinPosition, 1).gameObject);
		}
		hero.ui.gameInfo.ExecuteHealthOnKillForAllHeroes();

		foreach (Hero h in hero.ui.gameInfo.heroes)
		{
			// The soul count uses the slaying hero's passives for every h, while each soul is put
			// for h.
			for (int i = 0; i < 6 + hero.passives.extraSouls + hero.passives.gear_extraSouls; i++)
				hero.ui.poolManager.PutSoulAtPosition(transform.position + ((i == 0) ? Vector3.zero : new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))), h);
		}
	}

	public string GetLocalisedBossName()
	{
		if (base.GetComponent<Hydra>())
		{
			return LanguageManager.GetString("Character_Hydra");
		}
		if (base.GetComponent<Jazza>())
		{
			return LanguageManager.GetString("Character_Jazza");
		}
		// Bosses with neither component get an empty name.
		return string.Empty;
	}

	public Color bloodColor;

	public List<TreasureChest> treasureChests = new List<TreasureChest>();

	public bool hasGivenHalfwayHealthGlobe;
}
