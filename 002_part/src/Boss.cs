using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Boss : Creature
{
	/// <summary>
	/// Vibrates every hero in play, not just the one linked to this boss.
	/// </summary>
	public virtual void Slay()
	{
		foreach (Hero hero in this.hero.ui.gameInfo.heroes)
		{
			hero.vibrator.AddVibration(0.4f, 0.2f);
		}
	}

	public void DropHalfwayHealthGlobeIfNeeded()
	{
		// Fires once, the first time health is at or under half, unless a punishment or the
		// one-hundred-health challenge turns globes off.
		if (!this.hero.ui.punisher.finalPunishments.NoHealthGlobesFromSlainEnemies() && ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge && (float)this.health <= (float)this.maxHealth * 0.5f && !this.hasGivenHalfwayHealthGlobe)
		{
			this.hasGivenHalfwayHealthGlobe = true;
			Hydra hydra = (Hydra)base.GetComponent(typeof(Hydra));
			// For a Hydra the globe appears at its head instead of the body's origin.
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
				treasureChest.lockedByBoss = false;
				treasureChest.bossParticles.enableEmission = false;
				treasureChest.bossParticlesFinale.Emit(100);
				this.hero.ui.vm.PlaySoundEffect(treasureChest.unbossedSound);
				treasureChest.unbossedGlow.gameObject.SetActive(true);
			}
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
		// Bosses that are neither Hydra nor Jazza get an empty name.
		return string.Empty;
	}

	public Color bloodColor;

	public List<TreasureChest> treasureChests = new List<TreasureChest>();

	public bool hasGivenHalfwayHealthGlobe;
}
