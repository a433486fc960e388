using UnityEngine;

/// <summary>
/// Spawned on the hero by a drunk health potion: restores half of max health in ten ticks over two
/// seconds, never past max health, then logs the total and removes itself.
/// </summary>
public class HealthPotionEffect : MonoBehaviour
{
	public Hero hero;
	public int healthLeftToRestore;
	public int healthRestored;
	public int ticksLeft;

	public void Init()
	{
		healthLeftToRestore = Mathf.CeilToInt(hero.maxHealth * 0.5f);
		healthRestored = 0;
		ticksLeft = 10;
		hero.ui.healthPotionEffectForGui.Emit(30);
		InvokeRepeating("Tick", 0.2f, 0.2f);
	}

	public void Tick()
	{
		// The remainder is spread over the ticks left, so 55 over 10 ticks gives 6s then 5s.
		int amount = Mathf.CeilToInt(healthLeftToRestore / (float)ticksLeft);
		healthLeftToRestore -= amount;
		ticksLeft--;

		amount = Mathf.Min(amount, hero.maxHealth - hero.health);
		if (hero.isAlive && amount > 0)
		{
			hero.health += amount;
			hero.stats.healthRecovered += amount;
			healthRestored += amount;
			hero.heartSparkles.Emit(10);
		}

		// A hero who dies mid-drink gets nothing further.
		if (ticksLeft <= 0 || !hero.isAlive)
		{
			CancelInvoke();
			if (healthRestored > 0)
			{
				hero.heartGradient.gameObject.SetActive(false);
				hero.heartGradient.gameObject.SetActive(true);
				FloatingText.CreateFloatingText(hero.transform.position, "+" + healthRestored + " " + LanguageManager.GetString("Passive_Health"), FloatingText.HeartColor, FloatingText.HealthReceivedFontSize, hero);
				hero.ui.combatLog.AddEntryWithTextures("Your <color=" + HealthPotion.fontColor + ">" + LanguageManager.GetString("Potion_HealthPotion") + "</color> restored <color=" + Heart.healingFontColor + ">" + healthRestored + " health</color>.", hero.ui.combatLog.healthPotionTexture, hero.ui.combatLog.plusTexture, hero.ui.combatLog.heartTexture);
			}
			Destroy(gameObject);
		}
	}
}
