/*
 * A key pickup that plays a hit sound on hard collisions. When a living hero enters its trigger,
 * it gives that hero one key, shows sparkles, floating text and an icon glow, adds a combat log
 * entry, and then destroys itself. Init must run first, because the collision handler reaches the
 * UI through the stored hero field.
 */
using System.Text;
using UnityEngine;

public class SmallKey : MonoBehaviour {
	public AudioSource hitSound;
	public float timeLastPlayed;
	public bool hasBeenPickedUp;
	public GameObject pickupSparklesPrefab;
	public Hero hero;

	public void Init(Hero newHero) {
		hero = newHero;
		hero.levelCreator.AddToCurrentLevel(gameObject);

		hasBeenPickedUp = false;
		timeLastPlayed = 0f;
		transform.localScale = new Vector3(0.15f, 0.2f, 1f);
	}

	public void OnCollisionEnter2D(Collision2D coll) {
		// Limits the hit sound to once per 0.1 seconds; if it played at 3.00, a bounce at 3.05
		// stays silent and one at 3.10 plays.
		if (Time.time >= timeLastPlayed + 0.1f) {
			if (VelocityIsWithinThreshold(GetComponent<Rigidbody2D>().velocity.x) || VelocityIsWithinThreshold(GetComponent<Rigidbody2D>().velocity.y)) {
				hero.ui.vm.PlaySoundEffect(hitSound);
				timeLastPlayed = Time.time;
			}
		}
	}

	/// <summary>
	/// Returns true when the absolute speed on that axis is at least 0.5; 0.3 gives false and -0.6
	/// gives true.
	/// </summary>
	public bool VelocityIsWithinThreshold(float number) {
		float threshold = 0.5f;
		return number >= threshold || number <= -threshold;
	}

	public void OnTriggerEnter2D(Collider2D coll) {
		ProcessTrigger(coll);
	}

	private void ProcessTrigger(Collider2D coll) {
		// The flag stops a second trigger before the deferred Destroy takes effect from granting
		// the key twice.
		if (!hasBeenPickedUp) {
			if (coll.gameObject.CompareTag("Hero")) {
				Hero otherHero = coll.gameObject.GetComponent<Hero>();
				// The key is credited to the hero that touched it, which need not be the hero
				// stored by Init.
				if (otherHero.isAlive) {
					hasBeenPickedUp = true;

					otherHero.smallKeys += 1;
					otherHero.UpdateCollectablesText();
					otherHero.ui.vm.PlaySoundEffect(otherHero.keyPickupSound);
					SmallKeyPickupSparkles sparkles = Instantiate(pickupSparklesPrefab, transform.position, Quaternion.identity).GetComponent<SmallKeyPickupSparkles>(); sparkles.Init(otherHero);

					StringBuilder sb = new StringBuilder();
					sb.Append("+1 ");
					sb.Append(LanguageManager.GetString("Combat_Key"));
					FloatingText.CreateFloatingText(transform.position, sb.ToString(), FloatingText.KeyColor, FloatingText.SmallKeyFontSize, otherHero);

					otherHero.ui.keyIconGlow.Execute();

					CombatLog combatLog = otherHero.ui.combatLog;
					combatLog.smallKeysObtained += 1;
					sb = new StringBuilder();
					sb.Append(LanguageManager.GetString("Combat_YouPickedUpAKey"));
					// The localized text marks the colored span with placeholders, which are
					// replaced by rich text color tags built from fontColor.
					sb.Replace("%COLOR_ON%", "<color=" + fontColor + ">");
					sb.Replace("%COLOR_OFF%", "</color>");
					combatLog.AddEntryWithTextures(sb.ToString(), combatLog.smallKeyTexture, null, null);

					Destroy(gameObject);
				}
			}
		}
	}

	public static string fontColor = "#f0e34e";
}
