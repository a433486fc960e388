/*
 * Fades a fire particle system in to 120 per second over 0.25 s, or out to 0 over 0.5 s. While it
 * emits, it burns the Monster on the creature whenever that monster's CanTakeFireDamage allows.
 * Each burn logs the damage, credits the hero and shows floating text. Once fully lit, FlameOff
 * follows 3–5 s later. Once faded, the component disables itself and destroys its object after 0.7
 * s, clearing creature.onFire.
 */
using UnityEngine;
using System.Text;

public class CreatureOnFire : MonoBehaviour {

	public SmoothStepHelper ssh;
	public ParticleSystem ps;
	public bool flamesOn;
	public Creature creature;
	public int damage;
	public Hero hero;


	public void FlameOn( Hero newHero )
	{
        // Only the first hero is kept, so relighting never moves damage credit to another hero.
        if( hero == null )
        {
		    hero = newHero;
        }

		// Cancels a pending FlameOff or DestroyGameObject, so relighting a fading fire keeps it
		// alive.
		CancelInvoke();

		ssh = SmoothStepHelper.CreateWithDuration( 0.25f );

		flamesOn = true;

		enabled = true;
	}

	public void FlameOff()
	{
		ssh = SmoothStepHelper.CreateWithDuration( 0.5f );

		flamesOn = false;

		enabled = true;
	}

	public void Update()
	{
		if( flamesOn ) {
			// The rate eases then rounds: halfway through the fade-in, SmoothStep gives 60.
			ps.emissionRate = Mathf.RoundToInt( Mathf.SmoothStep( 0f, 120f, ssh.GetPercentage() ) );
		} else {
			ps.emissionRate = Mathf.RoundToInt( Mathf.SmoothStep( 120f, 0f, ssh.GetPercentage() ) );
		}

		if( ps.emissionRate > 0f
			&& creature != null )
		{
			Monster monster = creature.GetComponent< Monster >();
			if( monster != null
				&& monster.CanTakeFireDamage() )
			{
				string colouredcreaturename = CombatLog.FormatStringWithColorTag(monster.gameObject.name, 
					EntityTypeHelper.GetEntityTypeFromMonsterType(monster.monsterType));
                StringBuilder sb = new StringBuilder();
                if( LanguageManager.Global.currentLanguage == Language.Russian)
                {
                    // A gender of 0 (the enum default) takes the male Russian wording.
                    if (monster.gender == Gender.Male || monster.gender == 0)
                    {
                        sb.Append(LanguageManager.GetString("Russian_Combat_MonsterNameWasBurntForXDamage_Male"));
                    }
                    else if (monster.gender == Gender.Female)
                    {
                        sb.Append(LanguageManager.GetString("Russian_Combat_MonsterNameWasBurntForXDamage_Female"));
                    }
                }
                else
                {
                    sb.Append(LanguageManager.GetString("Combat_MonsterNameWasBurntForXDamage"));
                }
                sb.Replace("%MONSTER_NAME%", colouredcreaturename);
                sb.Replace("%NUMBER%", damage.ToString());
                hero.ui.combatLog.AddEntryWithTextures( sb.ToString(), hero.ui.combatLog.creatureFlameTexture );
				hero.stats.damageDealt += damage;
				monster.DealDamage( damage, DamageImpactType.Ranged, gameObject, false, hero );
				hero.passives.GiveHealthOnHit();

				Vector3 floatingTextSpawn = ( monster.floatingTextSpawnPoint != null ) ? monster.floatingTextSpawnPoint.transform.position : monster.transform.position;
				FloatingText.CreateFloatingText( floatingTextSpawn, FloatingText.FormatDamageForText( damage ), Color.white, FloatingText.DamageDealtFontSize, hero );

				// Stamping the time starts the cooldown that CanTakeFireDamage checks.
				monster.timeLastHitByFire = Time.time;
			}
		}

		if( Time.time >= ssh.endTime ) {
			if( flamesOn ) {
				// The IsInvoking check stops it rescheduling every frame once fully lit.
				if( !IsInvoking( "FlameOff" ) ) {
					InvokeFlameOff();
				}
			} else {
				Invoke( "DestroyGameObject", 0.7f );
				// Disabling stops Update, so this branch schedules the destroy only once.
				enabled = false;
			}
		}
	}

	public void DestroyGameObject()
	{
		creature.onFire = null;
		// -2 puts the last fire hit over 0.6 s in the past even at time 0, so the next fire can
		// burn at once.
		creature.timeLastHitByFire = -2f;
		Destroy( gameObject );
	}

	public void InvokeFlameOff()
	{
		CancelInvoke();
		// CancelInvoke first, so only one FlameOff is ever pending.
		Invoke( "FlameOff", Random.Range( 3f, 5f ) );
	}

	public void InvokeDestroy()
	{
		Invoke( "DestroyGameObject", 0.7f );
	}
}
