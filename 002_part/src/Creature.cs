using UnityEngine;
using System.Collections.Generic;

public class Creature : MonoBehaviour
{
	[Header("Russian Accusative")]
    public string russianAccusativeStringID;	//the ID of the string in the StringsManager prefab to get the Russian accusative version of a name from.

    [Header("Gender")]
    public Gender gender; // handle inflecting English with this for now.  Might support something better for other languages later.

    public Hero hero;
    public bool isAlive;

    public GameObject floatingTextSpawnPoint;

    public int health;
    public int maxHealth;

    public int baseDamage;

    public float timeLastHitBySpikes;
    public float timeLastHitByFire;
    public float timeLastHitByPinwheel; //jellyfish jewel
    public float timeLastHitByHydraWater;

    public CreatureOnFire onFire;

    public bool isFlinching;

    public LevelUpVial drinkingVial;

    public CreatureHealthBar healthBar;

    public bool iciclesAreActive;
    public List<SpriteRenderer> icicles = new List<SpriteRenderer>();


	/// <summary>
	/// If the creature has a Russian version of its name, it is stored within a Russian translation file (strings csv), and this 
	/// property always false otherwise.
	/// </summary>
	/// <value><c>true</c> if this creature has Russian accuastive string identifier; otherwise, <c>false</c>.</value>
	public bool HasRussianAccuastiveStringID
	{
		// An empty ID counts as absent, just like null.
		get { return ! string.IsNullOrEmpty( russianAccusativeStringID ); }
	}

	/// <summary>
	/// The name of the creature as it will appear in the combat log.  If the creature is designated as its Russian name via the translation csv
	/// AND the current language is Russian, the Russian name from the translation file will be used instead of the name attributed 
	/// to the creature by the art department.
	/// </summary>
	/// <value>The localised name for combat log.</value>
	public string LocalisedNameForCombatLog
	{
		get
        {
            if (LanguageManager.Global.currentLanguage == Language.Russian && HasRussianAccuastiveStringID )
			{
                return LanguageManager.GetString(this.russianAccusativeStringID);
			}
			else
			{
				// Outside Russian, the combat log uses the GameObject name as it stands.
				return this.gameObject.name;
			}
		}
    }

    public bool CanTakeFireDamage()
    {
        // Fire hits at most once every 0.6 s per creature.
        return isAlive && Time.time - timeLastHitByFire >= 0.6f;
    }

    public void ActivateIcicles()
    {
        foreach( SpriteRenderer sr in icicles )
        {
            // Missing entries in the list are skipped.
            if( sr != null )
            {
                sr.gameObject.SetActive( true );
            }
        }

        iciclesAreActive = true;
    }

    public void ShatterIcicles()
    {
        if( iciclesAreActive )
        {
            if( hero == null )
            {
                hero = Hero.GetHero();
            }
            MyUI ui = hero.ui;

            foreach( SpriteRenderer sr in icicles )
            {
                // One shared particle system is moved to each icicle in turn, emitting 5 particles
                // at each.
                if( sr == null ) continue;
                ui.icicleShattering.transform.position = sr.transform.position;
                ui.icicleShattering.Emit( 5 );
            }
        }
    }
}
