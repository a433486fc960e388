/*
 * Defines the enemy component: it sets a spawned monster up, reacts to hits, and runs its death.
 * The static InitMonster runs the type-specific Init, registers the monster with the level, may
 * promote it to an elite, and then calls the instance Init, which stores the hero and marks the
 * monster alive. DealDamage lowers health, drops crit and shrine coins, plays hit effects, and at
 * zero health either starts a Zaerie's fall or calls Slay. Slay drops coins, health pickups,
 * stored loot, gibs, per-type death effects and souls, then destroys the object. MakeLootFly is
 * the shared helper that throws every dropped object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

[System.Serializable]
public class Monster : Creature
{
    [Header("Is Stunned?")]
	public MonsterIsStunned monsterIsStunned;

    public GameObject bloodSplashPrefab;
    public GameObject bloodExplosionPrefab;
    public AudioClip deathSound;

    public GameObject heartPrefab;

    /// <summary>
    /// Selects which companion component InitMonster initializes, which entity type the combat log
    /// colours, and which per-type branches run in DealDamage and Slay.
    /// </summary>
    public MonsterType monsterType;

    public int level; // DEPRECATED, DO NOT USE

    /// <summary>
    /// Prefab that Start instantiates as a child, and that Slay later detaches and activates as the
    /// flying body parts.
    /// </summary>
    public GameObject gibs;

    /// <summary>
    /// Slay does gib or smoke-puff work only when this is non-null.
    /// </summary>
    public GameObject spawnedGibContainer; // Assigned at instantiation.

    /// <summary>
    /// UpdateSpriteForBlood swaps this renderer among the four blood sprites below by health
    /// fraction. It needs all five references set, or it changes nothing.
    /// </summary>
    public SpriteRenderer spriteRenderer;
    public Sprite sprite_blood0;
    public Sprite sprite_blood1;
    public Sprite sprite_blood2;
    public Sprite sprite_blood3;

    public SpriteRenderer headRenderer;

    /// <summary>
    /// The blood head sprite is applied only in the lowest health band, and only when it is set.
    /// </summary>
    public Sprite headSprite;
    public Sprite headBloodSprite;

    /// <summary>
    /// Overwritten on every DealDamage call and never cleared here.
    /// </summary>
    public GameObject lastDamageDealer;

    /// <summary>
    /// When set, it is the hit sound. When null, DealDamage falls back to per-type sounds for Bat,
    /// Slime and Archer.
    /// </summary>
    public AudioSource hitAudioSource;
    public GameObject monsterBodyCheck;
    public GameObject futureFloorCheck;
    public float baseMoveSpeed;

    public AudioSource exclamationSound;
    /// <summary>
    /// Time.time of the last Exclaim call, suppressed or not. Init seeds it with -2.
    /// </summary>
    public float timeLastExclaimed;
    /// <summary>
    /// Anchor for the exclamation prefab. InitMonster raises it 0.43 for elites.
    /// </summary>
    public GameObject redArrowPosition;

    /// <summary>
    /// Set only by InitMonster's elite promotion. Slay reads it to enlarge the gib head.
    /// </summary>
    public bool isElite;
    public SpriteRenderer eliteGlow;
    public GameObject neck;
    public CreatureHealthBar eliteHealthBar;

    /// <summary>
    /// When assigned, Slay unlocks this chest and plays its release effects.
    /// </summary>
    public TreasureChest eliteChest;
    /// <summary>
    /// Forces elite promotion in InitMonster, skipping the room count and the random roll.
    /// </summary>
    public bool isForFinale;

    /// <summary>
    /// Objects hidden inside the monster by AddLoot and released by Slay.
    /// </summary>
    public List<GameObject> loots = new List<GameObject>();

    /// <summary>
    /// If the inherited onFire field is already set, this calls InvokeFlameOff on the existing fire
    /// and creates nothing, so dotDamage is ignored. Otherwise it instantiates a fresh fire effect
    /// from the hero's prefab master and ignites it.
    /// </summary>
    public void ApplyFireDot(int dotDamage, Hero h)
    {
        if (onFire != null)
        {
            onFire.InvokeFlameOff();
        }
        else
        {
            CreatureOnFire fire = GameObject.Instantiate(h.ui.prefabMaster.creatureOnFire).GetComponent<CreatureOnFire>();
            fire.damage = dotDamage;
            // Parenting to the sprite renderer at local zero keeps the flames on the sprite as the
            // monster moves.
            fire.transform.parent = spriteRenderer.transform;
            fire.transform.localPosition = Vector3.zero;
            // Storing the fire here is what sends the next call into the first branch. Slay also
            // reads it to char gibs and to retire the flames.
            onFire = fire;
            fire.creature = this;
            fire.FlameOn(h);
        }
    }

    /// <summary>
    /// Runs in a fixed order: per-type setup, level registration, optional elite promotion,
    /// dev-console health scaling, then the instance Init. The instance Init comes last so its
    /// health check sees the scaled health.
    /// </summary>
    public static void InitMonster(Monster monster, Hero hero, bool canBeElite)
    {
        bool doNotEliteZaerie = false;
        // Types not listed, such as Bat and Slime, get no component Init. Shade initializes
        // through its Bloat component.
        switch (monster.monsterType)
        {
            case MonsterType.Archer:
                monster.GetComponent<Archer>().Init(hero);
                break;
            case MonsterType.Bloat:
                monster.GetComponent<Bloat>().Init(hero);
                break;
            case MonsterType.Conductor:
                monster.GetComponent<Conductor>().Init(hero);
                break;
            case MonsterType.FireMage:
                monster.GetComponent<FireMage>().Init(hero);
                break;
            case MonsterType.Leaper:
                monster.GetComponent<Leaper>().Init(hero);
                break;
            case MonsterType.Ogre:
                monster.GetComponent<Ogre>().Init(hero);
                break;
            case MonsterType.Zaerie:
                monster.GetComponent<Zaerie>().Init(hero);
                // Zaerie monsters are kept out of elite promotion even when promotion is forced.
                doNotEliteZaerie = true;
                break;
            case MonsterType.FlailKnight:
                monster.GetComponent<FlailKnight>().Init(hero);
                break;
            case MonsterType.Feeler:
                monster.GetComponent<Feeler>().Init(hero);
                break;
            case MonsterType.Shade:
                monster.GetComponent<Bloat>().Init(hero);
                break;
        }
        hero.levelCreator.AddToCurrentLevel(monster.gameObject);
        if (Game.Global.useMonsterLevels)
        {
        }

        // Any of the three sources bypasses canBeElite, the room threshold and the 10% roll, but
        // not the Boss and Zaerie exclusion below.
        bool overrideForElite = hero.ui.devConsole.forceElites || monster.isForFinale
            || ChallengeManager.Get().currentChallenge.type == ChallengeType.EliteChallenge;
        if (canBeElite || overrideForElite)
        {
            // Counts rooms made this run plus rooms cleared in the previous game. For example, 1 +
            // 2 = 3 qualifies, while 1 + 1 does not.
            if (hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame >= 3 || overrideForElite)
            {
                // Without an override, a qualifying monster becomes elite on about one roll in
                // ten.
                if (Random.Range(0f, 1f) <= 0.1f || overrideForElite)
                {
                    // Anything carrying a Boss component is never promoted.
                    if (monster.GetComponent(typeof(Boss)) == null && !doNotEliteZaerie)
                    {
                        monster.isElite = true;
                        if (monster.neck != null)
                        {
                            monster.neck.transform.localScale *= 1.5f;
                        }
                        if (monster.eliteGlow != null)
                        {
                            monster.eliteGlow.gameObject.SetActive(true);
                        }
                        // Elite stats: damage doubles and health is refilled to nine times the
                        // max. For example, maxHealth 20 becomes 180 at full health.
                        monster.baseDamage *= 2;
                        monster.maxHealth *= 9;
                        monster.health = monster.maxHealth;

                        // Any monster that can become elite needs eliteHealthBar, redArrowPosition
                        // and floatingTextSpawnPoint assigned.
                        monster.eliteHealthBar.gameObject.SetActive(true);

                        // The exclamation anchor and the floating-text anchor are both raised by
                        // the same 0.43 local units.
                        Vector3 temp = monster.redArrowPosition.transform.localPosition;
                        temp.y += 0.43f;
                        monster.redArrowPosition.transform.localPosition = temp;

                        temp = monster.floatingTextSpawnPoint.transform.localPosition;
                        temp.y += 0.43f;
                        monster.floatingTextSpawnPoint.transform.localPosition = temp;
                    }
                }
            }
        }
        // Stacks with elite scaling: 20 becomes 180 as an elite, then 1620 here.
        if (hero.ui.devConsole.tankyMonsters)
        {
            monster.maxHealth *= 9;
            monster.health = monster.maxHealth;
        }

        // Sets isAlive from the now-final health and activates the object if it was inactive.
        monster.Init(hero);
    }

    // Use this for initialization
    public void Start()
    {
        // The container spawns at the monster's position as a child, so it follows the monster
        // until Slay detaches it.
        if (gibs != null)
        {
            spawnedGibContainer = Instantiate(gibs, transform.position, Quaternion.identity);
            spawnedGibContainer.transform.parent = transform;
        }
    }

    public void Init(Hero newHero)
    {
        // Seeding both timestamps at -2 keeps the first exclamation from being blocked. At
        // Time.time 0, 0 >= -2 + 2 already passes.
        timeLastExclaimed = -2;
        timeLastHitByFire = -2;
        // Only ever sets isAlive to true. A monster initialized with zero health keeps whatever
        // isAlive it had.
        if (health > 0)
        {
            isAlive = true;
        }
        Vector3 tempScale = transform.localScale;
        // The integer Random.Range returns 0 or 1, so the monster faces either way with equal
        // chance.
        tempScale.x = Random.Range(0, 2) != 0 ? -1 : 1;
        transform.localScale = tempScale;
        hero = newHero;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        // Touching any Hero-tagged object breaks that hero's stealth. The object is expected to
        // carry a Hero component.
        if (coll.gameObject.CompareTag("Hero"))
        {
            Hero hero = coll.gameObject.GetComponent<Hero>();
            if (hero.isStealthed)
            {
                hero.stealthComponent.Unstealth();
            }
        }
    }

    public void Exclaim()
    {
        // Feelers may exclaim every 1.5 seconds, all other monsters every 2 seconds.
        float exclaimationInterval = 0;
        Feeler feeler = (Feeler)GetComponent(typeof(Feeler));
        if (feeler != null)
        {
            exclaimationInterval = 1.5f;
        }
        else
        {
            exclaimationInterval = 2;
        }
        // Example: a Feeler that last exclaimed at 10.0 and is called at 11.2 fails, because 11.2
        // < 11.5.
        if (Time.time >= timeLastExclaimed + exclaimationInterval)
        {
            Vector3 exclaimPosition = redArrowPosition.transform.position + new Vector3(0, 0.2f, 0);
            GameObject exclaimObj = GameObject.Instantiate(hero.ui.prefabMaster.monsterExclamation, exclaimPosition, Quaternion.identity);
            hero.levelCreator.AddToCurrentLevel(exclaimObj);
            exclaimObj.GetComponent<MonsterExclamation>().monster = this;
            exclamationSound.pitch = Random.Range(0.95f, 1.05f);
            hero.ui.vm.PlaySoundEffect(exclamationSound);
            // The small upward hop is skipped for Zaerie and Feeler monsters.
            if (GetComponent(typeof(Zaerie)) == null && feeler == null)
            {
                GetComponent<Rigidbody2D>().AddForce(new Vector2(0, Random.Range(125f, 135f)));
            }

            EntityType enemyType = EntityTypeHelper.GetEntityTypeFromMonsterType(monsterType);
            string enemyHex = CombatLog.GetHexColorFromEntityType(enemyType);
            CombatLog log = hero.ui.combatLog;
            StringBuilder sb = new StringBuilder();
            // Russian uses a gendered key. Male, or the enum's default value, picks the male text.
            // Any value other than those and Female appends nothing, so the entry stays empty.
            if (LanguageManager.Global.currentLanguage == Language.Russian)
            {
                if (gender == Gender.Male || gender == default(Gender))
                {
                    sb.Append(LanguageManager.GetString("Russian_Combat_MonsterNameSpottedYou_Male"));
                }
                else if (gender == Gender.Female)
                {
                    sb.Append(LanguageManager.GetString("Russian_Combat_MonsterNameSpottedYou_Female"));
                }
            }
            else
            {
                sb.Append(LanguageManager.GetString("Combat_MonsterNameSpottedYou"));
            }
            // Swaps the placeholder for the object's name wrapped in a rich-text colour tag for
            // its entity type.
            sb.Replace("%MONSTER_NAME%", "<color=" + enemyHex + ">" + gameObject.name + "</color>");
            string entry = sb.ToString();
            // An entry identical to the last log line is not added again, so repeated sightings by
            // the same-named monster appear once.
            if (log.GetLastEntry() != entry)
            {
                log.AddEntryWithTextures(entry,
                    log.GetTextureFromEntityType(enemyType, 0),
                    log.monsterExclaimTexture,
                    log.heroTextureLeft);
            }
        }
        // Runs even when the exclamation was suppressed. Calling every second with a 2-second
        // interval therefore never exclaims after the first time.
        timeLastExclaimed = Time.time;
    }

    /// <summary>
    /// Loot stays inactive and parented to the monster, so it moves with it until Slay reactivates
    /// and throws it.
    /// </summary>
    public void AddLoot(GameObject loot)
    {
        loot.SetActive(false);
        loot.transform.parent = transform;
        loots.Add(loot);
    }

    /// <summary>
    /// Builds a random impulse from the object's tag and applies it to its Rigidbody2D. Horizontal
    /// force ranges from -240 to 240 before the tag multipliers. Untagged objects keep y at 0 and
    /// get only a sideways push.
    /// </summary>
    public static void MakeLootFly(GameObject lootObject, GameObject explosionProducer = null)
    {
        Rigidbody2D rb = lootObject.GetComponent<Rigidbody2D>();
        // Objects without a Rigidbody2D are left where they are.
        if (rb != null)
        {
            float x = Random.Range(-120f, 120f) * Random.Range(1f, 2f);
            float y = 0;
            switch (lootObject.tag)
            {
                case "Gib":
                    y = Random.Range(450f, 550f);
                    break;
                case "Coin":
                    x *= 0.8f;
                    y = Random.Range(150f, 200f);
                    break;
                case "Heart":
                    x *= 0.8f;
                    y = Random.Range(125f, 150f);
                    break;
                case "SmallKey":
                    x *= 2;
                    y = Random.Range(400f, 500f);
                    break;
                case "FlailKnightBall":
                    x *= 0.8f;
                    y = Random.Range(200f, 250f);
                    break;
                case "FlailKnightLink":
                    x *= 0.8f;
                    y = Random.Range(200f, 250f);
                    break;
                default:
                    break;
            }
            // Loot thrown by an object named exactly "Bloat" gets double force on both axes.
            // Unity's object truth test also treats a destroyed producer as absent.
            if (explosionProducer && explosionProducer.name == "Bloat")
            {
                x *= 2;
                y *= 2;
            }
            rb.AddForceAtPosition(new Vector2(x, y), lootObject.transform.position);
        }
    }

    public EntityType GetEntityType()
    {
        return EntityTypeHelper.GetEntityTypeFromMonsterType(monsterType);
    }

    public void UpdateSpriteForBlood()
    {
        // With blood disabled in settings, the sprites are left untouched.
        if (SettingsManager.Global.savedSettings.allowBlood)
        {
            if (spriteRenderer != null && sprite_blood0 != null && sprite_blood1 != null && sprite_blood2 != null && sprite_blood3 != null)
            {
                // The 1f factor makes the division floating-point.
                float healthPercent = health * 1f / maxHealth;
                Sprite spriteToUse = null;
                // Only exactly full health shows the clean sprite. Example with maxHealth 30: 20
                // gives 0.667 and blood1, 10 gives 0.333 and blood2, and 9 gives 0.3 and blood3
                // plus the blood head.
                if (health == maxHealth)
                {
                    spriteToUse = sprite_blood0;
                }
                else if (healthPercent >= 0.666f)
                {
                    spriteToUse = sprite_blood1;
                }
                else if (healthPercent >= 0.333f)
                {
                    spriteToUse = sprite_blood2;
                }
                else
                {
                    spriteToUse = sprite_blood3;
                    // headRenderer is assumed assigned whenever headBloodSprite is. This method
                    // never restores the head sprite.
                    if (headBloodSprite != null)
                    {
                        headRenderer.sprite = headBloodSprite;
                    }
                }

                spriteRenderer.sprite = spriteToUse;
            }
        }
    }

    public void Slay(DamageImpactType impactType)
    {
        // Killing the elite guarding a chest unlocks it, stops its looping particles and bursts
        // 100 more.
        if (eliteChest != null)
        {
            eliteChest.lockedByElite = false;
            eliteChest.bossParticles.enableEmission = false;
            eliteChest.bossParticlesFinale.Emit(100);
            hero.ui.vm.PlaySoundEffect(eliteChest.unbossedSound);
            eliteChest.unbossedGlow.gameObject.SetActive(true);
        }

        // Normalizes the facing scale to exactly 1 or -1. The gib flip further down reads only its
        // sign.
        if (transform.localScale.x >= 0) // >= 0, not > 0, just in case
        {
            Vector3 newScale = transform.localScale;
            newScale.x = 1;
            transform.localScale = newScale;
        }
        else
        {
            Vector3 newScale = transform.localScale;
            newScale.x = -1;
            transform.localScale = newScale;
        }

        // Clearing isAlive here stops DealDamage from running its death branch again for this
        // monster.
        isAlive = false;
        hero.stats.enemiesSlain++;

        EntityType enemyType = EntityTypeHelper.GetEntityTypeFromMonsterType(monsterType);
        string enemyHex = CombatLog.GetHexColorFromEntityType(enemyType);
        StringBuilder sb = new StringBuilder();
        if (LanguageManager.Global.currentLanguage == Language.Russian)
        {
            if (gender == Gender.Male || gender == default(Gender))
            {
                sb.Append(LanguageManager.GetString("Russian_Combat_MonsterNameHasBeenSlain_Male"));
            }
            else if (gender == Gender.Female)
            {
                sb.Append(LanguageManager.GetString("Russian_Combat_MonsterNameHasBeenSlain_Female"));
            }
        }
        else
        {
            sb.Append(LanguageManager.GetString("Combat_MonsterNameHasBeenSlain"));
        }
        sb.Replace("%MONSTER_NAME%", "<color=" + enemyHex + ">" + gameObject.name + "</color>");
        hero.ui.combatLog.AddEntryWithTextures(sb.ToString(),
            hero.ui.combatLog.skullTexture,
            hero.ui.combatLog.GetTextureFromEntityType(enemyType, 0),
            hero.ui.combatLog.skullTexture);

        if (SettingsManager.Global.savedSettings.allowBlood)
        {
            hero.ui.bloodSplash.transform.position = transform.position;
            // The integer range's upper bound is exclusive, so the splash emits 45 to 55
            // particles.
            hero.ui.bloodSplash.Emit(UnityEngine.Random.Range(45, 56));
        }

        // Every hero's controller vibrates, not only the killer's.
        for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
        {
            Hero otherHero = hero.ui.gameInfo.heroes[i];
            otherHero.vibrator.AddVibration(0.4f, 0.15f);
        }
        
        // Coins: 1 to 10 plus the passive bonus, doubled by the wealth shrine, then split into
        // 10-value coins. Example: 7 + 5 = 12, doubled to 24, gives two 10-coins and four 1-coins.
        if (!hero.ui.punisher.finalPunishments.NoCoinsFromSlainEnemies())
        {
            int chanceToBoostCoinFlip = Coin.GetExtraCoinsFromAllHeroPassives(hero);
            int numCoinsToSpawn = UnityEngine.Random.Range(1, 11);
            numCoinsToSpawn += chanceToBoostCoinFlip;
            if (ShrineEffectsManager.Global.wealthEffectIsActive)
            {
                numCoinsToSpawn *= 2;
            }
            int numOfTenCoins = 0;
            while (numCoinsToSpawn >= 10)
            {
                numOfTenCoins++;
                numCoinsToSpawn -= 10;
            }

            GameObject lootFlying = null;
            for (int i = 0; i < numCoinsToSpawn; i++)
            {
                lootFlying = hero.ui.poolManager.PutCoinAtPosition(transform.position, 1).gameObject;
                MakeLootFly(lootFlying);
            }
            for (int i = 0; i < numOfTenCoins; i++)
            {
                lootFlying = hero.ui.poolManager.PutCoinAtPosition(transform.position, 10).gameObject;
                MakeLootFly(lootFlying);
            }
        }

        // Sums every hero's extra health-drop chance into one bonus for this kill.
        float heroHealthDropModifier = 0;
        for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
        {
            Hero otherHero = hero.ui.gameInfo.heroes[i];
            heroHealthDropModifier += otherHero.passives.GetExtraHealthDropChance();
        }
        // The hundred-health challenge gets no hearts or health globes from kills.
        if (ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge)
        {
            // First picks heart or globe with equal odds. If that type is disabled by a
            // punishment, the other is not tried. Each drop chance is 0.333 plus the summed bonus,
            // so a bonus of 0.1 gives 43.3%.
            switch (UnityEngine.Random.Range(0, 2))
            {
                case 0:
                    if (!hero.ui.punisher.finalPunishments.NoHeartsFromSlainEnemies())
                    {
                        if (UnityEngine.Random.Range(0f, 1f) <= 0.333f + heroHealthDropModifier)
                        {
                            Heart heart = hero.ui.poolManager.PutHeartAtPosition(transform.position);
                            MakeLootFly(heart.gameObject);
                        }
                    }
                    break;
                case 1:
                    if (!hero.ui.punisher.finalPunishments.NoHealthGlobesFromSlainEnemies())
                    {
                        if (UnityEngine.Random.Range(0f, 1f) <= 0.333f + heroHealthDropModifier)
                        {
                            HealthGlobe hg = hero.ui.poolManager.PutHealthGlobeAtPosition(transform.position);
                            MakeLootFly(hg.gameObject);
                        }
                    }
                    break;
            }
        }
        
        //end the loot drops

        // give all the heroes the "on kill" health effects.
        hero.ui.gameInfo.ExecuteHealthOnKillForAllHeroes();

        //throw the monster gibs into the air, and maybe some of the loot
        if (loots.Count > 0)
        {
            // Null entries are skipped. A SmallKey gets the hero through its Init before it is
            // shown and thrown.
            for (int i = 0; i < loots.Count; i++)
            {
                GameObject loot = loots[i];
                if (loot != null)
                {
                    hero.levelCreator.AddToCurrentLevel(loot);
                    if (loot.CompareTag("SmallKey"))
                    {
                        loot.GetComponent<SmallKey>().Init(hero);
                    }
                    loot.SetActive(true);
                    MakeLootFly(loot);
                }
            }
        }

        if (deathSound != null)
        {
            // Plays at a tenth of the hero's sfx level.
            OneShotAudioPlayer.Global.PlayAudioClip(deathSound,
                hero.ui.vm.sfxLevel * 0.1f, hero);
        }

        if (spawnedGibContainer)
        {
            if (SettingsManager.Global.savedSettings.allowBlood)
            {
                GibContainer gibContainer = spawnedGibContainer.GetComponent<GibContainer>();
                // Moving the container to the monster's parent keeps the gibs alive after
                // Destroy(gameObject) at the end of this method.
                gibContainer.transform.parent = transform.parent;
                Vector3 containerScale = gibContainer.transform.localScale;
                // The container's scale is forced positive, and each gib is then mirrored
                // individually when the monster faced left.
                containerScale.x = Mathf.Abs(containerScale.x);
                gibContainer.transform.localScale = containerScale;
                if (transform.localScale.x < 0)
                {
                    foreach (Transform gib in gibContainer.transform)
                    {
                        Vector3 tempScaleForGib = gib.transform.localScale;
                        tempScaleForGib.x = -1f;
                        gib.localScale = tempScaleForGib;
                    }
                }
                gibContainer.hero = hero;
                // Matches the 1.5x neck enlargement that elite promotion applied.
                if (isElite && gibContainer.head != null)
                {
                    gibContainer.head.transform.localScale *= 1.5f;
                }
                gibContainer.gameObject.SetActive(true);
                foreach (Transform gib in gibContainer.transform)
                {
                    Rigidbody2D rb = gib.GetComponent<Rigidbody2D>();
                    // Gibs inherit the body's velocity. Explosions throw them with MakeLootFly,
                    // while other deaths get a small pop of ±80 sideways and 80 to 90 up, plus
                    // torque equal to the sideways force.
                    rb.velocity = GetComponent<Rigidbody2D>().velocity;
                    if (impactType == DamageImpactType.Explosion)
                    {
                        MakeLootFly(gib.gameObject);
                    }
                    else
                    {
                        float xForce = UnityEngine.Random.Range(-80f, 80f);
                        rb.AddForce(new Vector2(xForce, UnityEngine.Random.Range(80f, 90f)));
                        rb.AddTorque(xForce);
                    }
                    // A burning monster's gibs that have an "OnFire" child are set alight and
                    // tinted to the charred colour.
                    if (onFire != null)
                    {
                        Transform flames = gib.transform.Find("OnFire");
                        if (flames != null)
                        {
                            GibOnFire ff = (GibOnFire)flames.GetComponent(typeof(GibOnFire));
                            ff.Engulf();
                            SpriteRenderer sr = (SpriteRenderer)gib.GetComponent(typeof(SpriteRenderer));
                            sr.color = GibOnFire.charredColor;
                        }
                    }
                }
            }
            else
            {
                // With blood disabled, an empty marker object tagged FakeGibContainer stands in at
                // the death spot, and a smoke puff shows at the box collider's centre.
                GameObject fgc = new GameObject();
                fgc.name = "FakeGibContainer";
                fgc.tag = "FakeGibContainer";
                fgc.AddComponent<FakeGibContainer>();
                fgc.transform.parent = transform.parent;
                fgc.transform.position = transform.position;

                BoxCollider2D bc = GetComponent<BoxCollider2D>();
                if (bc)
                {
                    ParticleManager.Global.smokePuffs.transform.position = bc.bounds.center;
                    ParticleManager.Global.smokePuffs.Emit(12);
                }
            }
        }

        switch (monsterType)
        {
            case MonsterType.Archer:
                Archer archer = GetComponent<Archer>();
                archer.RemoveFromCurrentRoomHiddenArchersList();
                break;
            case MonsterType.Bloat:
                hero.ui.bloatExplosionParticles.transform.position = transform.position;
                hero.ui.bloatExplosionParticles.Emit(100);
                // Bloat deaths push everything matched by this layer mask within radius 2.5,
                // dealing twice the base damage. They also pass along whether the Bloat was
                // burning.
                Collider2D[] objects = Physics2D.OverlapCircleAll(transform.position, 2.5f, 4334336);
                // Unity's implicit object-to-bool conversion turns the fire reference into the
                // flag.
                bool bloatIsOnFire = onFire ? true : false;
                PrefabMaster.PushRigidbodiesFromExplosion(objects, gameObject, baseDamage * 2, hero, false, iciclesAreActive, bloatIsOnFire);
                for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
                {
                    Hero otherHero = hero.ui.gameInfo.heroes[i];
                    otherHero.ShakeScreen();
                    otherHero.vibrator.AddVibration(0.4f, 0.1f);
                }
                hero.ui.soundHelper.bloatExplosionSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                hero.ui.vm.PlaySoundEffect(hero.ui.soundHelper.bloatExplosionSound);
                hero.ui.prefabMaster.CreateBloodSplat(transform.position);
                hero.ui.prefabMaster.CreateBloodSplat(transform.position);
                break;
            case MonsterType.Conductor:
                hero.ui.conductorGhost.transform.position = transform.position;
                hero.ui.conductorGhost.Emit(30);
                break;
            case MonsterType.Zaerie:
                // DealDamage sends a dying Zaerie to its explosion countdown instead of here. This
                // branch runs only when Slay is reached some other way.
                hero.ui.poolManager.PutZaerieExplosionAtPosition(transform.position);
                hero.ui.prefabMaster.CreateScorchMark(transform.position);
                break;
            case MonsterType.FlailKnight:
                FlailKnight flailKnight = (FlailKnight)GetComponent(typeof(FlailKnight));
                FlailKnightBall ball = flailKnight.spinner.ball;
                // The ball's script is disabled and the ball is registered with the level as a
                // loose physics prop. It gets layer 22, a rigidbody, its collider disabled, and
                // self-removal once off screen.
                ball.enabled = false;
                hero.levelCreator.AddToCurrentLevel(ball.gameObject);
                ball.gameObject.layer = 22;
                // Uses the z scale for all three axes to make the ball uniformly scaled.
                ball.transform.localScale = new Vector3(ball.transform.localScale.z, ball.transform.localScale.z, ball.transform.localScale.z);
                Rigidbody2D ballBody = ball.gameObject.AddComponent<Rigidbody2D>();
                ballBody.angularDrag = 1.2f;
                ballBody.mass = 0.8f;
                ball.GetComponent<CircleCollider2D>().enabled = false;
                ball.gameObject.AddComponent<DestroyWhenInvisible>();
                // Two calls add two independent random impulses, so the throw is stronger than
                // loot gets.
                MakeLootFly(ball.gameObject);
                MakeLootFly(ball.gameObject);

                for (int i = 0; i < ball.flailKnight.spinner.links.Count; i++)
                {
                    // Each chain link gets the same loose-prop treatment as the ball, at scale 2
                    // by 2.
                    GameObject link = ball.flailKnight.spinner.links[i];
                    link.transform.localScale = new Vector3(2, 2, 1);
                    hero.levelCreator.AddToCurrentLevel(link);
                    link.layer = 22;
                    Rigidbody2D rb = link.AddComponent<Rigidbody2D>();
                    rb.angularDrag = 1.6f;
                    rb.mass = 0.6f;
                    link.AddComponent<DestroyWhenInvisible>();
                    MakeLootFly(link);
                    MakeLootFly(link);
                }
                break;
        }

        for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
        {
            Hero otherHero = hero.ui.gameInfo.heroes[i];
            // Each hero receives 1 + extraSouls + gear_extraSouls souls. The first lands exactly
            // on the corpse and the rest are scattered within ±0.5. Example: extras of 1 and 1
            // give three souls, two of them scattered.
            for (int j = 0; j < (1 + otherHero.passives.extraSouls + otherHero.passives.gear_extraSouls); j++)
            {
                if (j == 0)
                {
                    otherHero.ui.poolManager.PutSoulAtPosition(transform.position, otherHero);
                }
                else
                {
                    otherHero.ui.poolManager.PutSoulAtPosition(transform.position + (Vector3)(new Vector2(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f))), otherHero);
                }
            }
        }
        if (onFire != null)
        {
            // The flames are handed to the level and their emission stopped before the monster is
            // destroyed, and they are then scheduled for their own destruction.
            hero.levelCreator.AddToCurrentLevel(onFire.gameObject);
            onFire.ps.enableEmission = false;
            onFire.InvokeDestroy();
        }

        StringBuilder slainText = new StringBuilder();
        if (LanguageManager.Global.currentLanguage == Language.Russian)
        {
            if (gender == Gender.Male || gender == default(Gender))
            {
                slainText.Append(LanguageManager.GetString("Russian_Combat_MonsterNameSlain_Male"));
            }
            else if (gender == Gender.Female)
            {
                slainText.Append(LanguageManager.GetString("Russian_Combat_MonsterNameSlain_Female"));
            }
        }
        else
        {
            slainText.Append(LanguageManager.GetString("Combat_MonsterNameSlain"));
        }
        // Unlike the combat log entry, the floating text uses the plain name with no colour tag.
        slainText.Replace("%MONSTER_NAME%", gameObject.name);
        FloatingText.CreateFloatingText(
            transform.position,
            slainText.ToString(),
            Color.white,
            FloatingText.EnemySlainFontSize,
            hero);
        ShatterIcicles();
        // Unity destroys the object only after the current update loop, so code later in this
        // frame can still reach it.
        Destroy(gameObject);
    }

    public void DealDamage(int amount, DamageImpactType impactType, GameObject damageDealer, bool isCrit, Hero dealtByHero)
    {
        // A non-null dealer replaces the stored hero, so coins, sounds and any Slay during this
        // call use that hero.
        if (dealtByHero != null)
        {
            hero = dealtByHero;
        }
        lastDamageDealer = damageDealer;
        // Health is not clamped and isAlive is not checked first. Hits on a dying monster still
        // run every effect down to the isAlive check.
        health -= amount;

        if (isCrit || ShrineEffectsManager.Global.wealthEffectIsActive)
        {
            if (isCrit)
            {
                hero.ui.soundHelper.critSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                hero.ui.vm.PlaySoundEffect(hero.ui.soundHelper.critSound);
            }
            if (!hero.ui.punisher.finalPunishments.NoCoinsFromSlainEnemies())
            {
                int numOfCoins = 0;
                if (isCrit)
                {
                    // Crit coins are ceil((1 to 10 + passive bonus) * 0.1). A roll of 4 with no
                    // bonus gives 1, and a roll of 10 with bonus 3 gives 2.
                    numOfCoins = Mathf.CeilToInt((Random.Range(1, 11) + Coin.GetExtraCoinsFromAllHeroPassives(hero)) * 0.1f);
                }
                if (ShrineEffectsManager.Global.wealthEffectIsActive)
                {
                    // With the wealth shrine active, every hit has a 50% chance at one more coin,
                    // even without a crit.
                    if (UnityEngine.Random.Range(0f, 1f) <= 0.5f)
                    {
                        numOfCoins++;
                    }
                }
                // A crit under the wealth shrine doubles the total. For example, 1 + 1 becomes 4.
                if (isCrit && ShrineEffectsManager.Global.wealthEffectIsActive)
                {
                    numOfCoins *= 2;
                }

                int numOfTenCoins = 0;
                while (numOfCoins >= 10)
                {
                    numOfTenCoins++;
                    numOfCoins -= 10;
                }
                GameObject lootFlying = null;
                for (int i = 0; i < numOfCoins; i++)
                {
                    lootFlying = hero.ui.poolManager.PutCoinAtPosition(transform.position, 1).gameObject;
                    MakeLootFly(lootFlying);
                }
                for (int i = 0; i < numOfTenCoins; i++)
                {
                    lootFlying = hero.ui.poolManager.PutCoinAtPosition(transform.position, 10).gameObject;
                    MakeLootFly(lootFlying);
                }
            }
        }

        if (monsterType == MonsterType.Zaerie)
        {
            // Each hit reverses a Zaerie's velocity and doubles it, so (1, 0) becomes (-2, 0).
            GetComponent<Rigidbody2D>().velocity *= -2;
        }

        hero.ui.EmitBloodSplashAtPosition(transform.position);
        if (isCrit)
        {
            hero.ui.EmitBloodSplashAtPosition(transform.position);
        }

        // Runs after health changes so the blood band matches the new value.
        UpdateSpriteForBlood();

        MonsterIsFlinching2 hitState = (MonsterIsFlinching2) GetComponent(typeof(MonsterIsFlinching2));
        if (hitState != null)
        {
            hitState.Flinch();
        }

        if (hitAudioSource != null)
        {
            hitAudioSource.enabled = true;
            hitAudioSource.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
            hero.ui.vm.PlaySoundEffect(hitAudioSource);
        }
        else
        {
            switch (monsterType)
            {
                case MonsterType.Bat:
                    // With no hit audio source, Bats squeal and Slimes play their death clip as
                    // the hit sound, both at the monster's position.
                    AudioSource.PlayClipAtPoint(gameObject.GetComponent<Bat>().squeal, transform.position);
                    break;
                case MonsterType.Slime:
                    AudioSource.PlayClipAtPoint(gameObject.GetComponent<Slime>().deathSound, transform.position);
                    break;
                case MonsterType.Archer:
                    var archer = gameObject.GetComponent<Archer>();
                    archer.takingDamageAudioSource.enabled = true;
                    archer.takingDamageAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1f);
                    hero.ui.vm.PlaySoundEffect(archer.takingDamageAudioSource);
                    break;
                default:
                    break;
            }
        }

        hero.ui.prefabMaster.CreateBloodSplat(transform.position);

        switch (monsterType)
        {
            case MonsterType.Feeler:
                Feeler feeler = GetComponent<Feeler>();
                // Runs the Feeler's Update immediately, in addition to Unity's own per-frame call.
                feeler.Update();
                break;
            case MonsterType.Conductor:
                Conductor conductor = (Conductor)GetComponent(typeof(Conductor));
                if (conductor != null)
                {
                    // Sparks show only for melee and ranged hits.
                    if (impactType == DamageImpactType.Melee || impactType == DamageImpactType.Ranged)
                    {
                        conductor.sparksHit.Emit(18);
                    }
                }
                break;
            case MonsterType.Zaerie:
                Zaerie zaerie = (Zaerie)GetComponent(typeof(Zaerie));
                // The smoke rate scales with remaining health. At 5 of 10 health it is 15.
                zaerie.healthSmoke.emissionRate = Mathf.RoundToInt(30 * ((health * 1f) / maxHealth));
                break;
        }

        // Only a living monster can die or flash. After Slay or the Zaerie fall, isAlive is false
        // and later hits stop here.
        if (isAlive)
        {
            if (monsterType == MonsterType.Feeler && health <= 0)
            {
                Feeler feeler = (Feeler) GetComponent(typeof(Feeler));
                // A Feeler killed while retracting its tongue with a hero caught survives at 1
                // health. The break exits only the hero loop.
                if (feeler.state == FeelerState.RetractingTongue)
                {
                    for (int i = 0; i < feeler.hero.ui.gameInfo.heroes.Count; i++)
                    {
                        Hero pulledHero = feeler.hero.ui.gameInfo.heroes[i];
                        if (pulledHero.feelerPullingHero != null)
                        {
                            if (pulledHero.feelerPullingHero == feeler)
                            {
                                // cancel the slay
                                health = 1;
                                break;
                            }
                        }
                    }
                }
            }

            if (health <= 0)
            {
                switch (monsterType)
                {
                    // A Zaerie is not slain here. It drops under gravity, stops its flame and
                    // facing, gets an upward push, and spins against its facing: between -90 and
                    // -180 when facing right. Then it begins its explosion countdown.
                    case MonsterType.Zaerie:
                        isAlive = false;
                        Rigidbody2D rb = GetComponent<Rigidbody2D>();
                        rb.gravityScale = 1;
                        Zaerie zaerie = (Zaerie)GetComponent(typeof(Zaerie));
                        zaerie.flame.enableEmission = false;
                        hero.ui.vm.PlaySoundEffect(zaerie.deathSound);
                        MonsterAlwaysFacesHero af = (MonsterAlwaysFacesHero) GetComponent(typeof(MonsterAlwaysFacesHero));
                        af.enabled = false;
                        rb.AddForceAtPosition(new Vector2(0, 100), transform.position);
                        rb.AddTorque(transform.localScale.x >= 0 ? Random.Range(-90f, -180f) : Random.Range(90f, 180f));
                        zaerie.BeginExplosionCountdown();
                        break;
                    default:
                        Slay(impactType);
                        break;
                }
            }
            else
            {
                // Monsters that survive the hit flash their sprites when they carry a
                // SpriteHitFlasher.
                SpriteHitFlasher flasher = (SpriteHitFlasher)GetComponent(typeof(SpriteHitFlasher));
                if (flasher != null)
                {
                    flasher.FlashSprites();
                }
            }
        }
    }
}
