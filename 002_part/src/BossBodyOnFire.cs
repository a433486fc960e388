/*
 * Burns a boss body. FlameOn ramps particle emission up to 150 over 0.25 seconds, and the burn
 * holds for 1.5 seconds after the ramp. FlameOff then ramps emission to zero over 0.5 seconds and
 * disables the component.
 */
using UnityEngine;

public class BossBodyOnFire : MonoBehaviour
{
	public void FlameOn(Hero newHero)
	{
		this.hero = newHero;
		// Cancelling here drops a pending FlameOff, so relighting a burning body restarts the full
		// burn.
		base.CancelInvoke();
		this.ssh = SmoothStepHelper.CreateWithDuration(0.25f);
		this.flamesOn = true;
		this.ps.emissionRate = 0f;
		this.ps.enableEmission = true;
		base.GetComponent<BossBodyOnFire>().enabled = true;
	}

	public void FlameOff()
	{
		this.ssh = SmoothStepHelper.CreateWithDuration(0.5f);
		this.flamesOn = false;
		base.GetComponent<BossBodyOnFire>().enabled = true;
	}

	public void Update()
	{
		if (this.flamesOn)
		{
			this.ps.emissionRate = (float)Mathf.RoundToInt(Mathf.SmoothStep(0f, 150f, this.ssh.GetPercentage()));
		}
		else
		{
			this.ps.emissionRate = (float)Mathf.RoundToInt(Mathf.SmoothStep(150f, 0f, this.ssh.GetPercentage()));
		}
		// Damage lands on every frame the emission rate is above zero, including the ramp down,
		// and only while the boss accepts fire damage.
		if (this.ps.emissionRate > 0f && this.bossBody != null && this.bossBody.boss != null && this.bossBody.boss.CanTakeFireDamage())
		{
			this.hero.stats.damageDealt += this.damage;
			this.bossBody.DealDamageAndStuff(this.damage, base.transform.position, false, false);
			this.bossBody.boss.timeLastHitByFire = Time.time;
		}
		if (Time.time >= this.ssh.endTime)
		{
			if (this.flamesOn)
			{
				if (!base.IsInvoking("FlameOff"))
				{
					this.InvokeFlameOff();
				}
			}
			else
			{
				base.GetComponent<BossBodyOnFire>().enabled = false;
				this.ps.enableEmission = false;
			}
		}
	}

	public void InvokeFlameOff()
	{
		base.Invoke("FlameOff", 1.5f);
	}

	public SmoothStepHelper ssh;

	public ParticleSystem ps;

	public bool flamesOn;

	public BossBody bossBody;

	public int damage;

	public Hero hero;
}
