/*
 * Checks each frame for a blade hit by casting a line between two points on the blade against
 * layers 13 and 20. A hit on the hero either counts as a shield block or deals the monster's base
 * damage. A hit on the shield always counts as a block. After any hit, the leaper and the hero are
 * pushed apart and the blade disables itself. Leaper enables it again on BecomeAngry and on each
 * leap, so there is at most one hit per leap.
 */
using UnityEngine;
using System.Text;

public class LeaperBlade : MonoBehaviour
{
	public Leaper		leaper;
	public GameObject	pointA;
	public GameObject	pointB;

	private string GetShieldBlockString ()
	{
		StringBuilder builder = new StringBuilder ();
		builder.Append (LanguageManager.GetString ("Combat_YourShieldBlockedLeaperBlades"));
		builder.Replace ("%SHIELD_COLOR%", "<color=" + Shield.fontColor + ">");
		builder.Replace ("%LEAPER_COLOR%", "<color=" + Leaper.fontColor + ">");
		builder.Replace ("%COLOR_OFF%", "</color>");
		return builder.ToString ();
	}

	public void Update ()
	{
		if (leaper.monster.monsterIsStunned.isStunned)
		{
			return;
		}

		Vector3 p1 = Vector3.zero;
		Vector3 p2 = Vector3.zero;
		
		// Linecast reports the first collider from p1, so the endpoint order decides whether a
		// shield or a hero body is met first. The order depends on where the points lie and on
		// whether the leaper is flipped.
		if (pointA.transform.position.x >= pointB.transform.position.x && leaper.transform.localScale.x >= 0)
		{
			p1 = pointB.transform.position;
			p2 = pointA.transform.position;
		}
		else
		{
			p1 = pointA.transform.position;
			p2 = pointB.transform.position;
		}
		
		RaycastHit2D hit = Physics2D.Linecast (p1, p2, 1 << 13 | 1 << 20);
		
		if (hit)
		{
			Vector3 displayPosition = Vector3.zero;
			Hero hero = leaper.hero;
			CombatLog combatLog = hero.ui.combatLog;

			switch (hit.collider.gameObject.tag)
			{
			case "Hero":
				if (hero.CanTakeDamage ())
				{
					// A block checked from the leaper's position counts as a shield hit, and break
					// skips the damage below.
					if (hero.CanBlockExplosion (leaper.transform.position))
					{
						hero.stats.shieldBlocks++;
						hero.shield.Vibrate ();
						FloatingText.CreateFloatingText (hit.point, LanguageManager.GetString ("Combat_Blocked"), Color.white, FloatingText.BlockedFontSize, hero);
						hero.shield.HitShield (hit.point);
						combatLog.AddEntryWithTextures (GetShieldBlockString (), combatLog.shieldTexture, combatLog.shieldTexture, combatLog.leaperTexture);
						break;
					}

					// Damage text appears at the hero's spawn point when one exists; otherwise it
					// appears where the blade hit.
					if (hero.floatingTextSpawnPoint != null)
					{
						displayPosition = hero.floatingTextSpawnPoint.transform.position;
					}
					else
					{
						displayPosition = hit.point;
					}

					int damage = hero.DealDamage (leaper.monster.baseDamage, ElementType.Physical);
					FloatingText.CreateFloatingText (displayPosition, FloatingText.FormatDamageForText (damage), Color.white, FloatingText.HeroTookDamageFontSize, hero);
					hero.ui.prefabMaster.CreateBloodSplat (hit.point);
					hero.ui.EmitBloodSplashAtPosition(hit.point);

					StringBuilder builder = new StringBuilder ();
					builder.Append (LanguageManager.GetString ("Combat_LeaperBladesLashedYouForXDamage"));
					builder.Replace ("%COLOR_ON%", "<color=" + Leaper.fontColor + ">");
					builder.Replace ("%COLOR_OFF%", "</color>");
					builder.Replace ("%NUMBER%", damage.ToString ());

					hero.ui.combatLog.AddEntryWithTextures (CombatLog.WrapTextWithDamageReceivedColor (builder.ToString ()), hero.ui.combatLog.leaperTexture);
				}
				break;

			case "Shield":
				hero.stats.shieldBlocks++;
				hero.shield.Vibrate ();
				FloatingText.CreateFloatingText (hit.point, LanguageManager.GetString ("Combat_Blocked"), Color.white, FloatingText.BlockedFontSize, hero);
				hero.shield.HitShield (hit.point);

				combatLog.AddEntryWithTextures (GetShieldBlockString (), combatLog.shieldTexture, combatLog.shieldTexture, combatLog.leaperTexture);
				break;
			}

			// The push applies after any hit on these layers, whatever the tag. For example, when
			// the leaper is left of the hero, it gets an x force of about -300, and the hero gets
			// -0.25 × -300 = +75, so the two are pushed apart.
			float xForce = leaper.transform.position.x < hero.transform.position.x ? Random.Range (-250f, -350f) : Random.Range (250f, 350f);
			leaper.GetComponent<Rigidbody2D>().AddForce (new Vector2 (xForce, Random.Range (200f, 300f)));
			xForce *= -0.25f;
			hero.GetComponent<Rigidbody2D>().AddForce (new Vector2 (xForce, Random.Range (100f, 200f)));
			
			// Disabling stops this Update, so one leap cannot hit more than once.
			GetComponent<LeaperBlade>().enabled = false;
		}
	}
}
