/*
 * A Unity trap that spins a sprite and shuttles its object back and forth between two points,
 * hurting and knocking back heroes and monsters it touches and deflecting grenades or detonating
 * rockets. Init randomises size, angle and leg duration, and OnEnable starts the first leg through
 * AboutFace. Update eases the position along the current leg and calls AboutFace each time a leg
 * ends, flipping direction. The collider is enabled shortly after the object becomes visible and
 * disabled when it goes invisible. Trigger enter and stay both route into ProcessTriggerCollision,
 * which rate-limits hero and monster hits with a timestamp kept on each target.
 */
using UnityEngine;
using System.Text;

public class Pinwheel : MonoBehaviour
{
    public static string fontColor = "#bd9574";

    public float rotationSpeed;
    public Vector3 positionA;
    public Vector3 positionB;
    public bool movingToA;

    public SmoothStepHelper sshPosition;
    public float timeBetweenPositions;

    public AudioSource hitSound;
    public MyUI ui;
    public int damage;
    public SpriteRenderer mainSprite;
    public AudioSource aboutFaceSound;

    public Hero hero;

    // Developer PW Options
    public float attackSpeed;

    public void Init(Hero newHero)
    {
        hero = newHero;
        attackSpeed = 1;
        ui = hero.ui;
        aboutFaceSound.pitch = Random.Range(0.9f, 1.1f);

        // Each leg lasts 2 to 4 seconds, scaled by attackSpeed, which Init has just set to 1.
        timeBetweenPositions = Random.Range(2f, 4f) * attackSpeed;

        // Scale is uniform on x and y, and z stays at 1.
        float newScale = Random.Range(0.2f, 0.37f);
        transform.localScale = new Vector3(newScale, newScale, 1);
        Vector3 newEuler = mainSprite.transform.localEulerAngles;
        newEuler.z = Random.Range(0f, 360f);
        mainSprite.transform.localEulerAngles = newEuler;

        // The collider is switched on after a short delay, and only if the object is visible by
        // then.
        Invoke("EnableCollider", 0.1f);
    }

    public void EnableCollider()
    {
        // This checks the SpriteRenderer on this GameObject itself, not mainSprite.
        if (GetComponent<SpriteRenderer>().isVisible) { GetComponent<PolygonCollider2D>().enabled = true; }
    }

    // Update is called once per frame
    public void Update()
    {
        Vector3 euler = mainSprite.transform.localEulerAngles;
        euler.z += rotationSpeed * Time.deltaTime;
        mainSprite.transform.localEulerAngles = euler;

        // SmoothStep turns the leg's linear progress into an eased value, so movement slows near
        // both ends.
        float amount = Mathf.SmoothStep(0, 1, sshPosition.GetPercentage());

        // When movingToA is true the leg runs from B to A, and otherwise from A to B.
        if (movingToA)
        { transform.position = Vector3.Lerp(positionB, positionA, amount); }
        else
        { transform.position = Vector3.Lerp(positionA, positionB, amount); }

        // Once the leg's end time passes, the next leg starts in the opposite direction.
        if (Time.time >= sshPosition.endTime) { AboutFace(); }

    }

    public void AboutFace()
    {
        movingToA = movingToA ? false : true;
        sshPosition = SmoothStepHelper.CreateWithDuration(timeBetweenPositions);
        // The turn sound plays only when the spinning sprite is on screen.
        if (mainSprite.isVisible)
        {
            hero.ui.vm.PlaySoundEffect(aboutFaceSound);
        }
    }

    public void OnEnable()
    {
        AboutFace();
        Invoke("EnableCollider", 0.1f);
    }

    public void OnBecameVisible()
    {
        Invoke("EnableCollider", 0.1f);
    }
    public void OnBecameInvisible()
    {
        GetComponent<PolygonCollider2D>().enabled = false;
    }

    public void ProcessTriggerCollision(Collider2D coll)
    {
		// No hits are handled while the black overlay is active or while this object is not
		// visible.
		if (!hero.ui.bigBlackScreenOverlay.gameObject.activeSelf && GetComponent<SpriteRenderer> ().isVisible) {
			StringBuilder s;
			Vector3 pos = Vector3.zero;

			string spinWheelTextWithColor = "<color=" + fontColor + ">" + LanguageManager.GetString ("Trap_Pinwheel") + "</color>";
			switch (coll.gameObject.tag) {
			case "Hero":
				// The hero field is replaced with the hero that touched the trap.
				hero = coll.gameObject.GetComponent<Hero> ();
				if (!hero.isWaypointing) {
					// A timestamp of 0 means never hit. Otherwise a new hit needs attackSpeed
					// seconds to pass, so continuous contact through OnTriggerStay2D hurts about
					// once per second.
					if (hero.timeLastHitByPinwheel == 0 || Time.time - hero.timeLastHitByPinwheel >= (1 * attackSpeed)) {
						hero.timeLastHitByPinwheel = Time.time;
						int numActual = 0;
						if (hero.isAlive) {
							// A blocked hit deals half damage, rounded up. For example, damage 5
							// becomes 3.
							int amount = (!hero.CanBlockExplosion (transform.position)) ? damage : Mathf.CeilToInt (damage * 0.5f);
							numActual = hero.DealDamage (amount, ElementType.Physical);
							s = new StringBuilder ();
							s.Append (LanguageManager.GetString ("Combat_PinwheelStruckYouForXDamage"));
							s.Replace ("%PINWHEEL%", spinWheelTextWithColor);
							s.Replace ("%NUMBER%", numActual.ToString ());
							hero.ui.combatLog.AddEntryWithTextures (s.ToString (), hero.ui.combatLog.pinwheelTexture, null, null);
						}
						// Blood, sparks and floating text appear at the midpoint between the trap
						// and the hero.
						pos = (transform.position + hero.transform.position) * 0.5f;
						hero.ui.prefabMaster.CreateBloodSplat (pos);
						hero.ui.EmitBloodSplashAtPosition (pos);
						PlayHitSound ();
						EmitSparks (pos);
						KnockbackObject (hero.gameObject);
						if (hero.isAlive) {
							FloatingText.CreateFloatingText (pos, FloatingText.FormatDamageForText (numActual), Color.white, FloatingText.HeroTookDamageFontSize, hero);
						}
					}
				}
				break;
			case "Monster":
				Monster m = coll.gameObject.GetComponent<Monster> ();
				// Monsters use the same cooldown but take double damage. With damage 5, both the
				// log entry and the hit use 10.
				if (m.timeLastHitByPinwheel == 0 || Time.time - m.timeLastHitByPinwheel >= (1 * attackSpeed)) {
					m.timeLastHitByPinwheel = Time.time;
					EntityType monsterType = EntityTypeHelper.GetEntityTypeFromMonsterType (m.monsterType);
					string colorizeMonsterName = CombatLog.FormatStringWithColorTag (m.LocalisedNameForCombatLog, monsterType);

					s = new StringBuilder ();
					s.Append (LanguageManager.GetString ("Combat_PinwheelStruckMonsterNameForXDamage"));
					s.Replace ("%PINWHEEL%", spinWheelTextWithColor);
					s.Replace ("%MONSTER_NAME%", colorizeMonsterName);
					s.Replace ("%NUMBER%", (damage * 2).ToString ());
					hero.ui.combatLog.AddEntryWithTextures (s.ToString (), hero.ui.combatLog.pinwheelTexture, null, null);

					m.DealDamage (damage * 2, DamageImpactType.Melee, gameObject, false, null);

					PlayHitSound ();
					pos = (transform.position + m.transform.position) * 0.5f;
					EmitSparks (pos);
					KnockbackObject (m.gameObject);
					FloatingText.CreateFloatingText (pos, FloatingText.FormatDamageForText (damage * 2), Color.white, FloatingText.DamageDealtFontSize, hero);
				}
				break;
			// Grenades have no cooldown, so they are logged and pushed on every trigger call while
			// they overlap.
			case "BaseballGrenade":
				string colorGrenade = CombatLog.FormatStringWithColorTag (LanguageManager.GetString ("Weapon_Grenade"), EntityType.Grenades);
				s = new StringBuilder ();
				s.Append (LanguageManager.GetString ("Combat_YourGrenadeBouncedOffThePinwheel"));
				s.Replace ("%GRENADE%", colorGrenade);
				s.Replace ("%PINWHEEL%", spinWheelTextWithColor);
				hero.ui.combatLog.AddEntryWithTextures (s.ToString (), hero.ui.combatLog.grenadeTexture, null, null);
				PlayHitSound ();
				pos = (transform.position + coll.transform.position) * 0.5f;
				EmitSparks (pos);
				KnockbackObject (coll.gameObject);
				break;
			case "RocketLauncherRocket":
				string colorRocket = CombatLog.FormatStringWithColorTag (LanguageManager.GetString ("Weapon_RocketLauncher_10"), EntityType.RocketLauncher);
				s = new StringBuilder ();
				s.Append (LanguageManager.GetString ("Combat_YourRocketLauncherHitThePinwheel"));
				s.Replace ("%ROCKET_LAUNCHER%", colorRocket);
				s.Replace ("%PINWHEEL%", spinWheelTextWithColor);
				hero.ui.combatLog.AddEntryWithTextures (s.ToString (), hero.ui.combatLog.rocketLauncherTexture, null, null);
				PlayHitSound ();
				pos = (transform.position + coll.transform.position) * 0.5f;
				EmitSparks (pos);
				// A rocket explodes at once instead of being knocked back.
				coll.gameObject.GetComponent<RocketLauncherRocket> ().Explode (null);
				break;
			}
		}
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        ProcessTriggerCollision(coll);
    }

    public void OnTriggerStay2D(Collider2D coll)
    {
        // Stay events reuse the same handler; the per-target timestamps stop them from hitting
        // every frame.
        ProcessTriggerCollision(coll);
    }

    public void PlayHitSound()
    {
        hitSound.pitch = Random.Range(1f, 1.2f);
        hero.ui.vm.PlaySoundEffect(hitSound);
    }

    public void EmitSparks(Vector3 position)
    {
        ui.pinwheelSparks.transform.position = position;
        // Between 35 and 45 particles are emitted, because the integer Range excludes its maximum.
        ui.pinwheelSparks.Emit(Random.Range(35, 46));
    }

    public void KnockbackObject(GameObject go)
    {
        // The sideways push is 150 to 250 away from the trap. If the trap is at or right of the
        // target, the push goes left.
        float x = Random.Range(150f, 250f);
        if (transform.position.x >= go.transform.position.x)
        {
            x *= -1;
        }
        float y = Random.Range(100f, 200f);
        // The upward push is always 100 to 200. The target must have a Rigidbody2D.
        go.GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y));
    }
}
