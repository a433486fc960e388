/*
 * Soul spawned by the statue that homes in on its hero in FixedUpdate. On reaching the hero it
 * applies a reward chosen by soulType, then destroys itself. Until then, each physics step moves
 * it straight toward the hero at a speed that keeps rising.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class LevelUpStatueSoul : Soul
{
	public int soulType;

	public string passiveText;

	public override void FixedUpdate()
	{
		bool flag = false;
		// The contact radius is 0.5 units. Inside it the soul is always destroyed, even when the
		// hero is dead and no reward is applied.
		if (Vector3.Distance(base.GetComponent<Rigidbody2D>().position, base.hero.GetComponent<Rigidbody2D>().position) <= 0.5f)
		{
			this.hero.soulDustSound.pitch = UnityEngine.Random.Range(0.8f, 1f);
			this.hero.ui.vm.PlaySoundEffect(this.hero.soulDustSound);
			// Turning the gradient off and on again re-enables it, so its enable logic runs again
			// for each soul collected.
			this.hero.soulGradient.gameObject.SetActive(false);
			this.hero.soulGradient.gameObject.SetActive(true);
			CombatLog combatLog = this.hero.ui.combatLog;
			if (this.hero.isAlive)
			{
				switch (this.soulType)
				{
				// Type 1: max health +1, and health is refilled to the new maximum.
				case 1:
				{
					this.hero.vibrator.AddVibration(0.25f, 0.1f);
					this.hero.soulDustRed.Emit(20);
					this.hero.maxHealth++;
					this.hero.stats.healthRecovered++;
					this.hero.health = this.hero.maxHealth;
					this.hero.ui.vm.PlaySoundEffect(this.hero.maxHealthIncreaseSound);
					this.hero.ui.EmitMaxHealthIncreasedSparkles();
					StringBuilder stringBuilder = new StringBuilder();
					stringBuilder.Append("+1 ");
					stringBuilder.Append(LanguageManager.GetString("MassiveGui_MaxHealth_Caps"));
					FloatingText.CreateFloatingText(this.hero.floatingTextSpawnPoint.transform.position, string.Concat(stringBuilder), Color.white, FloatingText.HealthReceivedFontSize, this.hero);
					this.hero.ui.combatLog.AddEntryWithTextures(LanguageManager.GetString("Soul_YouGainedPlus1MaxHealth"), combatLog.heartTexture, combatLog.plusTexture, combatLog.soulTexture);
					break;
				}
				// Type 2: base damage +1.
				case 2:
				{
					this.hero.vibrator.AddVibration(0.25f, 0.1f);
					this.hero.soulDustGreen.Emit(20);
					this.hero.baseDamage++;
					this.hero.ui.EmitAttackPowerIncreasedSparkles();
					this.hero.ui.vm.PlaySoundEffect(this.hero.maxHealthIncreaseSound);
					StringBuilder stringBuilder2 = new StringBuilder();
					stringBuilder2.Append("+1 ");
					stringBuilder2.Append(LanguageManager.GetString("Vial_AttackPower"));
					FloatingText.CreateFloatingText(this.hero.floatingTextSpawnPoint.transform.position, string.Concat(stringBuilder2), Color.white, FloatingText.HealthReceivedFontSize, this.hero);
					this.hero.ui.combatLog.AddEntryWithTextures(LanguageManager.GetString("Soul_YouGainedPlus1BaseDamage"), combatLog.plusTexture, combatLog.plusTexture, combatLog.soulTexture);
					break;
				}
				// Type 3: no stat changes here; it only shows and logs passiveText, which the
				// statue fills in from its passiveStrings.
				case 3:
				{
					this.hero.vibrator.AddVibration(0.25f, 0.1f);
					this.hero.soulDustPurple.Emit(20);
					FloatingText.CreateFloatingText(this.hero.floatingTextSpawnPoint.transform.position, this.passiveText, Color.white, FloatingText.HealthReceivedFontSize, this.hero);
					this.hero.ui.vm.PlaySoundEffect(this.hero.maxHealthIncreaseSound);
					StringBuilder stringBuilder3 = new StringBuilder();
					stringBuilder3.Append(LanguageManager.GetString("Soul_YouGained_Colon"));
					stringBuilder3.Append(" ");
					stringBuilder3.Append(this.passiveText);
					// Japanese text gets no trailing period.
					if (LanguageManager.Global.currentLanguage != Language.Japanese)
					{
						stringBuilder3.Append(".");
					}
					this.hero.ui.combatLog.AddEntryWithTextures(string.Concat(stringBuilder3), combatLog.plusTexture, combatLog.plusTexture, combatLog.soulTexture);
					break;
				}
				}
			}
			flag = true;
		}
		if (flag)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			// Velocity is scaled by 0.9 * deltaTime, e.g. 0.9 * 0.02 = 0.018, which nearly stops
			// physics motion; MoveTowards then sets the position directly.
			base.GetComponent<Rigidbody2D>().velocity *= 0.9f * Time.deltaTime;
			base.GetComponent<Rigidbody2D>().position = Vector3.MoveTowards(base.GetComponent<Rigidbody2D>().position, base.hero.GetComponent<Rigidbody2D>().position, this.speed * Time.fixedDeltaTime);
			// Speed grows by 5 units per second, so after 2 s it is 10 higher than at spawn.
			this.speed += 5f * Time.fixedDeltaTime;
		}
	}
}
