/*
 * Handles a monster's stun. Stun picks a duration of 3 to 4 s, resets the monster type's own
 * behaviour, shows text, particles and sound, and enables this component. LateUpdate then holds
 * the neck at -22 degrees each frame until the end time; after that it clears the flag, zeroes the
 * neck, restores type-specific poses and disables itself. Other scripts read isStunned to pause
 * patrolling, turning and tilting.
 */
using System;
using UnityEngine;

//Put this on the monster?
public class MonsterIsStunned : MonoBehaviour 
{
	public Monster monster;
	public bool isStunned;
	public float endTime;
	public ParticleSystem stunParticles;
	public AudioSource stunnedSound;
	//This class handles ending your own stun and it calls other monster scripts when they are stunned
	
	public void Stun()
	{
		// A stun that is already running is neither extended nor restarted.
		if(isStunned == false)
		{
			isStunned = true;

			float stunDuration = UnityEngine.Random.Range(3.0f, 4.0f);
			//handle monster specific stun code in here
			switch(monster.monsterType)
			{
				case MonsterType.Archer:
					Archer archer = monster.GetComponent<Archer>();
					// Ranged and melee types drop hero-facing and fall back to patrolling for the
					// stun.
					archer.CancelInvoke();
					archer.canSeeHero = false; //This line is dumb since stealth doesn't work in DungeonMaster 8
					archer.GetComponent<MonsterAlwaysFacesHero>().enabled = false;
					archer.GetComponent<MonsterIsPatrolling>().enabled = true;
					break;
				case MonsterType.Bloat:
					Bloat bloat = monster.GetComponent<Bloat>();
					bloat.Reset();
					break;
				case MonsterType.Conductor:
					Conductor conductor = monster.GetComponent<Conductor>();
					conductor.CancelInvoke();
					conductor.canSeeHero = false; //This line is dumb since stealth doesn't work in DungeonMaster 8
					conductor.GetComponent<MonsterAlwaysFacesHero>().enabled = false;
					conductor.GetComponent<MonsterIsPatrolling>().enabled = true;
					conductor.OnBecameInvisible();
					conductor.OnBecameVisible();
					break;
				case MonsterType.Feeler:
					Feeler feeler = monster.GetComponent<Feeler>();
					feeler.canSeeHero = false;
					feeler.GetComponent<MonsterAlwaysFacesHero>().enabled = false;
					// Deactivating and reactivating the object runs OnDisable and OnEnable on all
					// its components, which resets their per-activation state.
					feeler.gameObject.SetActive(false);
					feeler.gameObject.SetActive(true);
					feeler.thisRigidbody.gravityScale = feeler.gravityMax;
					break;
				case MonsterType.FireMage:
					FireMage fireMage = monster.GetComponent<FireMage>();
					fireMage.CancelInvoke();
					fireMage.canSeeHero = false; //This line is dumb since stealth doesn't work in DungeonMaster 8
					fireMage.GetComponent<MonsterAlwaysFacesHero>().enabled = false;
					fireMage.GetComponent<MonsterIsPatrolling>().enabled = true;
					fireMage.gameObject.SetActive(false);
					fireMage.gameObject.SetActive(true);
					break;
				case MonsterType.FlailKnight:
					FlailKnight flailKnight = monster.GetComponent<FlailKnight>();
					flailKnight.CancelInvoke();
					flailKnight.canSeeHero = false; //This line is dumb since stealth doesn't work in DungeonMaster 8
					flailKnight.GetComponent<MonsterAlwaysFacesHero>().enabled = false;
					flailKnight.GetComponent<MonsterIsPatrolling>().enabled = true;
					flailKnight.spinner.ssh.ExtendDuration(stunDuration);
					break;
				case MonsterType.Leaper:
					Leaper leaper = monster.GetComponent<Leaper>();
					leaper.CancelInvoke();
					leaper.GetComponent<MonsterAlwaysFacesHero>().enabled = false;
					leaper.GetComponent<MonsterIsPatrolling>().enabled = true;
					leaper.gameObject.SetActive(false);
					leaper.gameObject.SetActive(true);
					break;
				case MonsterType.Ogre:
					Ogre ogre = monster.GetComponent<Ogre>();
					ogre.CancelInvoke();
					ogre.gameObject.SetActive(false);
					ogre.gameObject.SetActive(true);
					ogre.canSeeHero = false;
					// Only an ogre that is on screen gets OnBecameVisible replayed here, while
					// LateUpdate replays it for every ogre when the stun ends.
					if(ogre.spriteRenderer.isVisible)
					{
						ogre.OnBecameVisible();
					}
					break;
				case MonsterType.Zaerie:
					Zaerie zaerie = monster.GetComponent<Zaerie>();
					zaerie.canSeeHero = false; //This line is dumb since stealth doesn't work in DungeonMaster 8
					zaerie.GetComponent<MonsterAlwaysFacesHero>().enabled = false;
					zaerie.gameObject.SetActive(false);
					zaerie.gameObject.SetActive(true);
					break;
				case MonsterType.Shade:
					Debug.LogError("TODO: Add code here!");
					break;
			}
			
			// The floating text is placed at this component's position and looked up through the
			// Combat_Stunned key.
			FloatingText.CreateFloatingText(this.transform.position, LanguageManager.GetString("Combat_Stunned"), FloatingText.OgreBottleColor, FloatingText.StunnedFontSize, monster.hero);
			stunParticles.enableEmission = true;
			stunParticles.Play(); 
			// LateUpdate compares against endTime, and enabling this component below starts those
			// checks.
			endTime = Time.time + stunDuration;
			// Pitch varies between 0.9 and 1.1 so repeated stuns do not sound identical.
			stunnedSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			monster.hero.ui.vm.PlaySoundEffect(stunnedSound);
			
			this.enabled = true;
		}
}	
	
	private void LateUpdate()
	{
		// Because this runs in LateUpdate, the neck angle set here comes after angles written by
		// other scripts' Update.
		if(Time.time >= endTime)
		{
			isStunned = false;	
			stunParticles.enableEmission = false;
			if(monster.neck)
			{
				monster.neck.transform.localEulerAngles = Vector3.zero;
			}
			else
			{
				// A missing neck is reported for every type except Zaerie.
				if(monster.monsterType != MonsterType.Zaerie)
				{
					Debug.LogError("Monster " + this.gameObject.name + " does not have its neck assigned!");
				}
			}
		
			switch(monster.monsterType)
			{
				case MonsterType.Archer:
					Archer archer = monster.GetComponent<Archer>();
					archer.ResetArmPositions();
					break;
				case MonsterType.Bloat:
					Bloat bloat = monster.GetComponent<Bloat>();
					bloat.ResetDaggerTransform();
					break;
				case MonsterType.FireMage:
					FireMage fireMage = monster.GetComponent<FireMage>();
					fireMage.SetArmsAsLowered();
					break;
				case MonsterType.Ogre:
					Ogre ogre = monster.GetComponent<Ogre>();
					ogre.OnBecameVisible();
					break;
				case MonsterType.Zaerie:
					// Stun turned Zaerie's hero-facing off, so it is turned back on here.
					monster.GetComponent<MonsterAlwaysFacesHero>().enabled = true;
					break;
				case MonsterType.Shade:
					Debug.Log("TODO: Add code here!");
					break;
			}	
			
			
			// Disabling stops LateUpdate until the next Stun enables it again.
			this.enabled = false;
		}
		else if(monster.neck)
		{
			Vector3 localAngle = monster.neck.transform.localEulerAngles;
			// The -22 degree angle is applied again on every frame of the stun.
			localAngle.z = -22.0f;
			monster.neck.transform.localEulerAngles = localAngle;
		}
	}
}
