using UnityEngine;

/// <summary>
/// Jazza's body, its child tagged "BossBody", joined by Jazza.Init: weapons hurt Jazza through it.
/// </summary>
public class JazzaBossBody : BossBody
{
	public override void DealDamageAndStuff(int amount, Vector3 positionHit, bool flinch, bool isCrit)
	{
		if (boss.isAlive)
		{
			// Blood or sparks, as the blood setting says.
			boss.hero.ui.prefabMaster.CreateBloodSplat(positionHit);
			boss.hero.ui.EmitBloodSplashAtPosition(positionHit);
			// Health clamps at zero and Slay runs on the hit that crosses it.
			boss.health = Mathf.Max(boss.health - amount, 0);
			FloatingText.CreateFloatingText(positionHit, FloatingText.FormatDamageForText(amount), Color.white, FloatingText.DamageDealtFontSize, boss.hero);
			boss.DropHalfwayHealthGlobeIfNeeded();
			if (boss.health == 0)
				boss.Slay();
		}
	}
}
