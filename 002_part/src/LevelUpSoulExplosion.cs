/*
 * Level-up blast attached to a hero. Execute must run first, because it sets the hero and the
 * timer that LateUpdate reads. After that the object follows the hero each frame and switches
 * itself off when the five-second timer ends.
 */
using UnityEngine;

public class LevelUpSoulExplosion : MonoBehaviour
{
	public ParticleSystem part1;

	public ParticleSystem part2;

	public ParticleSystem part3;

	public Hero hero;

	public SmoothStepHelper ssh;

	public void Execute(Hero newHero)
	{
		this.hero = newHero;
		base.transform.position = this.hero.transform.position;
		this.ssh = SmoothStepHelper.CreateWithDuration(5f);
		this.part1.gameObject.SetActive(true);
		this.part1.Emit(50);
		this.part2.Emit(50);
		this.part3.Emit(1);
		float radius = base.GetComponent<CircleCollider2D>().radius;
		// Each collider under this mask is expected to carry a Monster component and is slain
		// outright.
		Collider2D[] monstersInRadius = Physics2D.OverlapCircleAll(base.transform.position, radius, 256);
		for (int i = 0; i < monstersInRadius.Length; i++)
		{
			Collider2D collider2D = monstersInRadius[i];
			collider2D.gameObject.GetComponent<Monster>().Slay(DamageImpactType.Explosion);
		}
		Collider2D[] bodiesInRadius = Physics2D.OverlapCircleAll(base.transform.position, radius, 4325888);
		// Colliders under the second mask are pushed with twice the hero's base damage.
		PrefabMaster.PushRigidbodiesFromExplosion(bodiesInRadius, base.gameObject, this.hero.baseDamage * 2, this.hero, true, false, false, -1);
	}

	public void LateUpdate()
	{
		base.transform.position = this.hero.transform.position;
		if (this.ssh.IsDone())
		{
			base.gameObject.SetActive(false);
		}
	}
}
