/*
 * Base class for the hero's weapons. It holds shared stats, shrine-effect objects, sounds and the
 * per-swing creaturesAttacked list, and it offers helpers for melee damage and for hitting a solid
 * surface. Subclasses override Awake, Init and ResetHeroArmPositions; the base versions of the
 * last two do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Weapon2 : EquipmentItem, IPTBRItem
{
	[Header("Weapon2")]
	public PTBRItemGender ptbrGender;
	public PTBRItemSingularity ptbrSingularity;
	public Gender germanGender;
	
    [Header("Weapon Type")]
    public WeaponType weaponType;

    [Header("Shrine Effects")]
    public GameObject doubleDamageEffect;
    public GameObject coldEffect;
    public GameObject fireEffect;
	
    [Header("Stats")]
    public int level;
    public int baseDamage;
    public Vector3 localPosition;
	
	public AudioSource equipSound;
	public AudioSource hitWallSound;
	public GameObject solidHitSparksPrefab;
	public GameObject sparksPoint;
	/// <summary>
	/// Set by MeleeWeaponHitSomethingSolid so that recoil happens once until a subclass clears the
	/// flag.
	/// </summary>
	public bool hasHitSomethingSolid;

	public ArmToUse armToUse;

	/// <summary>
	/// Creatures already hit in the current swing; subclasses clear it when a swing starts.
	/// </summary>
	public List<Creature> creaturesAttacked = new List<Creature>();

    public PTBRItemGender PTBRGender {
        get { return ptbrGender; }
    }
    public PTBRItemSingularity PTBRSingularity {
        get { return ptbrSingularity; }
    }
    
	//--------------------
	// Vibrate
	//--------------------
	public void Vibrate(Hero h) {
        // A stronger pulse than the 0.3 and 0.1 pulse that a hit adds.
        h.vibrator.AddVibration(0.35f, 0.15f);
    }

	//--------------------
	// Awake
	//--------------------
	public virtual void Awake()
	{
		hasHitSomethingSolid = false;
        // Default damage of 1; subclass overrides that do not call this keep the serialized value.
        baseDamage = 1;
	}
	
	//--------------------
	// ResetHeroArmPositions
	//--------------------
	public virtual void ResetHeroArmPositions() {}
	
	//--------------------
	// Init
	//--------------------
	public override void Init(Hero newHero)
	{
		
	}

	//--------------------
	// DealMeleeDamageToMonster
	//--------------------
	public void DealMeleeDamageToMonster(Monster monster, Hero hero, int damageAmount, bool isCrit)
	{
		// Monsters already in the list are ignored; each new target takes damage, gets a sideways
		// push of 80 to 100 flipped by the hero's facing, and is then marked as hit.
		if (!creaturesAttacked.Contains(monster))
		{			
			hero.stats.damageDealt += damageAmount;
			monster.DealDamage(damageAmount, DamageImpactType.Melee, gameObject, isCrit, hero);

			float knockbackAmount = UnityEngine.Random.Range(80.0f, 100.0f);
            if (hero.transform.localScale.x < 0) { knockbackAmount *= -1; }
			monster.gameObject.GetComponent<Rigidbody2D>().velocity *= 0.1f;
    		monster.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(knockbackAmount, UnityEngine.Random.Range(100.0f, 150.0f)));

			creaturesAttacked.Add(monster);
		}
	}

	//--------------------
	// MeleeWeaponHitSomethingSolid
	//--------------------
	public void MeleeWeaponHitSomethingSolid(Hero hero)
	{
		if (!hasHitSomethingSolid)
		{
			hasHitSomethingSolid = true;
			hero.DealDamage(0, ElementType.SacrificialKittens);

			// Sparks appear only when a prefab is assigned.
			if (solidHitSparksPrefab != null)
			{
                Instantiate(solidHitSparksPrefab, sparksPoint.transform.position, Quaternion.identity);
			}

			// Pushes the hero back: -75 when facing right, 75 when facing left, doubled for
			// objects tagged SpikedClub, with 50 upward.
			float knockbackAmount = (hero.transform.localScale.x >= 0 ? -75 : 75);
			
			if (this.gameObject.tag == "SpikedClub")
			{
				knockbackAmount *= 2.0f;
			}
			hero.GetComponent<Rigidbody2D>().AddForce(new Vector2(knockbackAmount, 50));
            Vibrate(hero);
			if (hitWallSound != null)
			{
				hitWallSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                hero.ui.vm.PlaySoundEffect(hitWallSound);
            }
		}
	}
}
