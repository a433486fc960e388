/*
 * Runs the ogre's bottle from hand to blast. Before release, LateUpdate pins it to the ogre's
 * spawn point. After LetGo sets hasBeenThrown, it homes in on its hero with growing speed, while
 * the physics impulse from the throw dies away. On its first trigger contact with a Hero or Shield
 * while thrown, it resolves a block or damage plus stun. It then pushes nearby bodies, leaves a
 * scorch mark and calls Explode, which spawns the explosion, hands it the trail and destroys the
 * bottle.
 */
using UnityEngine;
using System.Text;

public class OgreBottle : MonoBehaviour 
{
    public Hero hero;
    public bool hasExploded;
    public bool hasBeenThrown;
    public float speed;
    public GameObject explosionPrefab;
	public ParticleSystem trail;
	public Ogre ogre;
	public int damage;
	public GameObject spritesContainer;
	public float rotationSpeed;
    public SpriteRenderer mainSpriteRenderer;

    public void Init(Hero newHero)
    {
        hero = newHero;
        hasExploded = false;
        hasBeenThrown = false;
        speed = 0.0f;
        gameObject.SetActive(true);
    }

    public void LateUpdate()
    {
        if (hasBeenThrown)
        {
            // Homing runs alongside the Rigidbody2D; speed rises by 6 units/s every second, so
            // after 1 s of flight it moves about 6 units/s straight at the hero.
            transform.position = Vector3.MoveTowards(transform.position, hero.transform.position, speed * Time.deltaTime);
            speed += 6.0f * Time.deltaTime;
            // Removes a 2 × deltaTime share of velocity each frame, about 3.3% per frame at 60
            // fps, so the throw impulse fades and homing takes over.
            GetComponent<Rigidbody2D>().velocity -= GetComponent<Rigidbody2D>().velocity * 2.0f * Time.deltaTime;
			spritesContainer.transform.Rotate(0.0f, 0.0f, rotationSpeed * Time.deltaTime);
        }
        else
        {
            // LateUpdate runs after the arm animation's Update, so the held bottle stays on the
            // spawn point upright whatever the arm's rotation.
            transform.rotation = Quaternion.identity;
            transform.position = ogre.bottleSpawnPoint.transform.position;
        }
    }

    private string GetString_YourShieldBlockedOgreStunBottle()
    {
        // Swaps the localized placeholders for rich-text color tags using the shield and ogre
        // colors.
        StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(LanguageManager.GetString("Combat_YourShieldBlockedOgreStunBottle"));
        stringBuilder.Replace("%SHIELD_COLOR%", "<color=" + Shield.fontColor + ">");
		stringBuilder.Replace("%OGRE_COLOR%", "<color=" + Ogre.fontColor + ">");
        stringBuilder.Replace("%COLOR_OFF%", "</color>");
        return stringBuilder.ToString();
    }

    public void ProcessTriggerCollision(Collider2D coll)
    {
		// hasExploded makes each bottle resolve only one hit even if it overlaps several
		// colliders.
		if (hasBeenThrown && !hasExploded)
		{
	        if (coll.gameObject.CompareTag("Hero") || coll.gameObject.CompareTag("Shield"))
	        {
	            hasExploded = true;
	            switch (coll.gameObject.tag)
	            {
	                case "Hero":
	                    // Retargets to the hero actually struck, so damage, the explosion and the
	                    // push all use that hero.
	                    hero = coll.gameObject.GetComponent<Hero>();
	                    // A front block costs nothing but a shake, a block count and a message.
	                    // Otherwise damage is dealt if allowed, and a 1.75–3 s stun is added
	                    // unless the anti-stun potion is active.
	                    if (hero.CanBlockExplosion(transform.position))
	                    {
	                        hero.ShakeScreen();
	                        hero.stats.shieldBlocks += 1;
	                        hero.shield.Vibrate();
                            FloatingText.CreateFloatingText(transform.position, LanguageManager.GetString("Combat_Blocked"), Color.white, FloatingText.BlockedFontSize, hero);

                            string blockedMessage = GetString_YourShieldBlockedOgreStunBottle();
                            hero.ui.combatLog.AddEntryWithTextures(blockedMessage, hero.ui.combatLog.shieldTexture);
	                    }
	                    else
	                    {
	                        if (hero.CanTakeDamage())
	                        {
	                            int damageTaken = hero.DealDamage(damage, ElementType.Acid);
	                            hero.ui.prefabMaster.CreateBloodSplat(hero.transform.position);
	                            hero.ui.EmitBloodSplashAtPosition(hero.transform.position);
								hero.ShakeScreen();

                                var stringBuilder = new StringBuilder();
								stringBuilder.Append(LanguageManager.GetString("Combat_OgreStunBottleSmashedYouForXDamage"));
                                stringBuilder.Replace("%OGRE_COLOR%", "<color=" + Ogre.fontColor + ">");
                                stringBuilder.Replace("%COLOR_OFF%", "</color>");
                                stringBuilder.Replace("%NUMBER%", damageTaken.ToString());
                                hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(stringBuilder.ToString()), hero.ui.combatLog.ogreTexture);

                                FloatingText.CreateFloatingText(transform.position, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, hero);

	                            if (!hero.buffs.antiStunPotionEnabled)
	                            {
	                                hero.GetComponent<HeroIsStunned>().Stun(Random.Range(1.75f, 3.0f));
	                                FloatingText.CreateFloatingText(transform.position, LanguageManager.GetString("Combat_Stunned"), FloatingText.OgreBottleColor, FloatingText.StunnedFontSize, hero);
	                            }
	                        }

	                        // The shield drops on any unblocked hit, even when CanTakeDamage
	                        // refused the damage.
	                        hero.shield.LowerShield(true);
	                    }
	                    break;
	                // A direct shield hit counts as a block for the bottle's current hero field,
	                // with no damage.
	                case "Shield":
						hero.ShakeScreen();
	                    hero.stats.shieldBlocks += 1;
	                    hero.shield.Vibrate();
                        FloatingText.CreateFloatingText(transform.position, LanguageManager.GetString("Combat_Blocked"), Color.white, FloatingText.BlockedFontSize, hero);
                        hero.ui.combatLog.AddEntryWithTextures(GetString_YourShieldBlockedOgreStunBottle(), hero.ui.combatLog.shieldTexture);
	                    break;
	            }

	            // monsters are hit by the blast...
	            Collider2D[] thingsProximate = Physics2D.OverlapCircleAll(transform.position, 1.75f, 4325888);
	            // Nearby bodies take the bottle's same damage value.
	            PrefabMaster.PushRigidbodiesFromExplosion(thingsProximate, gameObject, damage, hero, false, false, false, -1);

				hero.ui.prefabMaster.CreateScorchMark(transform.position);

	            Explode();
	        }
		}
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        ProcessTriggerCollision(coll);
    }

    public void Explode()
    {
        GameObject explosion = Instantiate(explosionPrefab, transform.position, Quaternion.identity) as GameObject;
        // Gives the explosion the hero it resolved against, for sound playback and level
        // registration.
        explosion.GetComponent<OgreBottleExplosion>().Init(hero);

        // Moves the trail under the explosion so its emitted particles outlive the bottle, and
        // stops new emission.
        trail.transform.parent = explosion.transform;
		trail.transform.localPosition = Vector3.zero;
        trail.enableEmission = false;

        ReturnToPool();
    }

    public void OnDisable()
    {
        // Only a thrown bottle is destroyed when disabled; a bottle still in the hand survives
        // being disabled.
        if (hasBeenThrown)
        {
            ReturnToPool();
        }
    }

    private void ReturnToPool()
    {
		Destroy(gameObject);
    }
}
