using UnityEngine;

/// <summary>
/// Mr Bigguns after the laxative: the boss form of the RhinoCat on the same object. It leaps at the
/// nearest living hero every few seconds and hurts heroes it touches; weapons hurt it through its
/// RhinoCatBossBody. Slain, it opens the chests it guards, drops its loot, and Lady T escapes her
/// cage and mourns it.
/// </summary>
[System.Serializable]
public class RhinoCatBoss : Boss
{
	public static string fontColor = "#d98e4f";

	public GameObject head;
	public GameObject body;
	public ParticleSystem bloodSplash;
	public AudioSource squealSound;
	public QuestGiver ladyT;
	public Sprite[] bodySprites;
	public Sprite[] headSprites;
	public float attackSpeed;

	/// <summary>
	/// The boss prefab is spawned by the laxative cutscene without an Init, so it sets itself up
	/// here from the current enemy stats.
	/// </summary>
	public void Start()
	{
		hero = Hero.GetHero();
		gameObject.name = LanguageManager.GetString("Character_MrBigguns");
		MonsterStats stats = hero.levelCreator.biggunsStats;
		baseDamage = stats.damage;
		// Health scales with the hero count, e.g. 60 health with 2 heroes gives 120.
		maxHealth = stats.health * hero.ui.gameInfo.heroes.Count;
		health = maxHealth;
		isAlive = true;
		attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1f;
		Invoke("Jump", Random.Range(1.5f, 2.5f) * attackSpeed);
	}

	public void Jump()
	{
		if (!isAlive)
			return;

		// Each leap aims at the nearest living hero; with none alive it waits for the next try.
		Hero target = null;
		foreach (Hero h in hero.ui.gameInfo.heroes)
		{
			if (h.isAlive && (target == null || Vector2.Distance(h.transform.position, transform.position) < Vector2.Distance(target.transform.position, transform.position)))
				target = h;
		}
		if (target != null)
		{
			hero = target;
			RhinoCat rhinoCat = GetComponent<RhinoCat>();
			GetComponent<ObjectIsFlipping>().FlipTowardsX(hero.transform.position.x);
			// The leap lands on the hero's spot one second later; RhinoCatFeetLanding shakes the
			// screen when it comes down.
			GetComponent<Rigidbody2D>().velocity = BaseballGrenade.GetDesiredVelocity(transform.position, hero.transform.position, 1f);
			rhinoCat.jumpSound.pitch = Random.Range(0.9f, 1.1f);
			hero.ui.vm.PlaySoundEffect(rhinoCat.jumpSound);
			rhinoCat.jumpParticles.Emit(20);
		}
		Invoke("Jump", Random.Range(2f, 3f) * attackSpeed);
	}

	public void OnCollisionEnter2D(Collision2D coll)
	{
		if (!isAlive || !coll.gameObject.CompareTag("Hero"))
			return;

		Hero hitHero = coll.gameObject.GetComponent<Hero>();
		if (hitHero.CanTakeDamage())
		{
			// A raised shield facing the boss halves the hit, rounded up.
			int damageTaken = hitHero.DealDamage(hitHero.CanBlockExplosion(transform.position) ? Mathf.CeilToInt(baseDamage * 0.5f) : baseDamage, ElementType.Physical);
			FloatingText.CreateFloatingText(hitHero.transform.position, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, hitHero);
			hitHero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(CombatLog.FormatStringWithColorTag(gameObject.name, EntityType.MrBigguns) + " crushed you for " + damageTaken + " damage."), hitHero.ui.combatLog.mrBiggunsTexture, null, null);
			hitHero.GetComponent<Rigidbody2D>().AddForce(new Vector2((hitHero.transform.position.x >= transform.position.x) ? 300f : -300f, 200f));
			hitHero.ShakeScreen();
		}
	}

	/// <summary>
	/// Bands as for the hydra: full health uses index 0, at least 66% uses 1, at least 33% uses 2,
	/// below that 3.
	/// </summary>
	public void UpdateSpritesForBlood()
	{
		if (SettingsManager.Global.savedSettings.allowBlood)
		{
			float percentage = (float)health / (float)maxHealth;
			int index = (health == maxHealth) ? 0 : (percentage >= 0.66f) ? 1 : (percentage >= 0.33f) ? 2 : 3;
			body.GetComponent<SpriteRenderer>().sprite = bodySprites[index];
			head.GetComponent<SpriteRenderer>().sprite = headSprites[index];
		}
	}

	public override void Slay()
	{
		base.Slay();
		CancelInvoke();
		isAlive = false;
		// The head stops bobbing and the tail stops swinging on the dead cat.
		GetComponentInChildren<RhinoCatHead>().enabled = false;
		GetComponentInChildren<RhinoCatTail>().enabled = false;
		LogKillAndDropLoot("<color=" + fontColor + ">" + gameObject.name + "</color>", hero.ui.combatLog.mrBiggunsTexture, head.transform.position);

		if (ladyT != null)
		{
			ladyT.EscapeFromCage();
			LadyTMournsBiggunsCC mourning = new GameObject("LadyTMournsBiggunsCC").AddComponent<LadyTMournsBiggunsCC>();
			mourning.ladyT = ladyT;
			hero.levelCreator.AddToCurrentLevel(mourning.gameObject);
			mourning.StartScene(hero);
		}
	}
}
