/*
 * Regenerates hero health on fixed ticks and reports each heal. Every FixedUpdate checks whether a
 * tick has passed since lastTick. A tick heals passive plus gear regeneration, plus 5% of max
 * health while the shrine regeneration effect is active, and shows sparkles, floating text, a
 * combat log entry and a sound.
 */
using UnityEngine;

public class HeroHealthRegen : MonoBehaviour
{
	public Hero hero;

	public float lastTick = 0;
	
	public ChallengeManager challengeManager;


	public void Start()
	{
		challengeManager = ChallengeManager.Get();
	}
	
	public void FixedUpdate()
	{
		// The one-hundred-health challenge disables this component, which stops further
		// FixedUpdate calls.
		if(challengeManager.currentChallenge.type == ChallengeType.OneHundredHealthChallenge)
		{
			GetComponent<HeroHealthRegen>().enabled = false;
			return;
		}
		
		if(this.hero.ui != null && this.hero.ui.punisher != null && !this.hero.ui.punisher.finalPunishments.HealthRegenIsNulled())
		{
			float tickDuration = ShrineEffectsManager.Global.healthRegenEffectIsActive ? 0.666f : 1.0f;

			if(this.hero.isAlive && this.lastTick + tickDuration <= Time.time)
			{
				int n = this.hero.passives.healthRegen + this.hero.passives.gear_healthRegen;
				if(ShrineEffectsManager.Global.healthRegenEffectIsActive)
				{
					// Example: maxHealth 130 adds ceil(6.5) = 7.
					n += Mathf.CeilToInt(this.hero.maxHealth * 0.05f);
				}

				if(n > 0 && this.hero.health < this.hero.maxHealth)
				{
					// Without the shrine effect, healing waits until 3 seconds after the hero was
					// last hit.
					if(ShrineEffectsManager.Global.healthRegenEffectIsActive || Time.time >= this.hero.timeLastHit + 3.0f)
					{
						this.hero.stats.healthRecovered += n;
						
						// Health is clamped to maxHealth after the tick.
						this.hero.health = Mathf.Min(this.hero.health + n, this.hero.maxHealth);
						
						this.hero.heartSparkles.Emit(20);
						// Toggling the object off and on re-runs its enable handlers.
						this.hero.heartGradient.gameObject.SetActive(false);
						this.hero.heartGradient.gameObject.SetActive(true);
						
						FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+" + n + " " + LanguageManager.GetString("Passive_Health"), FloatingText.HeartColor, FloatingText.HealthReceivedFontSize - 2, hero);
						
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						sb.Append(LanguageManager.GetString("HealthRegen_YouRegeneratedXHealth"));
						sb.Replace("%COLOR_ON%", "<color=" + Heart.healingFontColor + ">");
						sb.Replace("%COLOR_OFF%", "</color>");
						sb.Replace("%NUMBER%", n.ToString());
						
						hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), hero.ui.combatLog.heartTexture, null, null);
						
						hero.ui.vm.PlaySoundEffect(this.hero.healthRegenSound);
					}
				}
				
				// lastTick advances on every elapsed tick, even when nothing was healed, so the
				// next heal still waits a full tick.
				this.lastTick = Time.time;
			}
		}
	}
}
