/*
 * A damageable segment of a hydra that passes hits to its owning boss. DealDamageAndStuff shows
 * blood or sparks, flashes the sprites, and calls DealDamage. DealDamage lowers health, refreshes
 * the blood sprites, and then either kills the hydra at zero or plays a hit sound and may make the
 * head flinch. Update keeps the segment pointed at bodyAbove so the neck follows the chain.
 */
using UnityEngine;

[System.Serializable]
public class HydraBody : BossBody
{
	public HydraBody bodyAbove;
	public HydraBodyPart part;

	public void Update()
	{
		// LookAt turns the forward axis toward bodyAbove, and its x Euler angle is then used as
		// the 2D z rotation. bodyAbove must be set on every segment.
		transform.LookAt(bodyAbove.transform.position);
		transform.localRotation = Quaternion.Euler(0f, 0f, transform.localEulerAngles.x);
	}

	public void DealDamage(int amount, bool flinch)
	{
		boss.health -= amount;
		Hydra hydra = (Hydra)boss.GetComponent(typeof(Hydra));
		hydra.UpdateSpritesForBlood();
		boss.DropHalfwayHealthGlobeIfNeeded();

		// Health is clamped to zero and isAlive is cleared before Slay runs.
		if (boss.health <= 0)
		{
			boss.health = 0;
			boss.isAlive = false;
			boss.Slay();
		}
		else
		{
			HydraHead head = hydra.head;

			switch (part)
			{
			case HydraBodyPart.Head:
				{
					head.hitSound.pitch = Random.Range(0.9f, 1.2f);
					boss.hero.ui.vm.PlaySoundEffect(head.hitSound);
					HydraManager hm = GameObject.FindWithTag("HydraManager").GetComponent<HydraManager>();
					bool ignoreTimeCheck = false;
					Hydra h = hydra;

					// Hydra 1 always skips the two-second cooldown. Hydra 2 skips it once
					// hydras[0] is dead, and hydra 3 once hydras[0] and hydras[1] are both dead.
					// In every other case the hydra flinches at most once per two seconds, and
					// only those cooldown-limited flinches set timeLastFlinched.
					if (h.number == 1)
					{
						ignoreTimeCheck = true;
					}
					else if (h.number == 2 && (!hm.hydras[0].isAlive))
					{
						ignoreTimeCheck = true;
					}
					else if (h.number == 3 && ((!hm.hydras[0].isAlive) && (!hm.hydras[1].isAlive)))
					{
						ignoreTimeCheck = true;
					}

					if (ignoreTimeCheck || (Time.time >= head.hydra.timeLastFlinched + 2f))
					{
						if (!ignoreTimeCheck)
						{
							head.hydra.timeLastFlinched = Time.time;
						}

						HydraHeadFlinch headFlinch = head.GetComponent<HydraHeadFlinch>();
						headFlinch.Flinch();
					}

					break;
				}
			case HydraBodyPart.Body:
				{
					head.hitSound.pitch = Random.Range(0.8f, 0.9f);
					boss.hero.ui.vm.PlaySoundEffect(head.hitSound);
					break;
				}
			default:
				{
					break;
				}
			}
		}
	}

	public override void DealDamageAndStuff(int amount, Vector3 positionHit, bool flinch, bool isCrit)
	{
		// Nothing happens once the boss is dead, so hits after Slay show no effects. A crit emits
		// 20 blood particles instead of 10.
		if (boss.isAlive)
		{
			if (SettingsManager.Global.savedSettings.allowBlood)
			{
				GameObject bloodSplat = boss.hero.ui.prefabMaster.CreateBloodSplat(positionHit);
				SpriteRenderer sr = bloodSplat.GetComponent<SpriteRenderer>();
				sr.color = boss.bloodColor;

				Hydra hydra = (Hydra)boss.GetComponent(typeof(Hydra));
				ParticleSystem system = hydra.bloodSplash;
				system.transform.position = positionHit;
				system.Emit(isCrit ? 20 : 10);
			}
			else
			{
				ParticleManager.Global.familyFriendlyHitSparks.transform.position = positionHit;
				ParticleManager.Global.familyFriendlyHitSparks.Emit(30);
			}

			SpriteHitFlasher flasher = (SpriteHitFlasher)boss.GetComponent(typeof(SpriteHitFlasher));
			flasher.FlashSprites();
			DealDamage(amount, flinch);
			FloatingText.CreateFloatingText(positionHit, FloatingText.FormatDamageForText(amount), Color.white, FloatingText.DamageDealtFontSize, boss.hero);
		}
	}
}
