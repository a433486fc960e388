/*
 * Builds and runs the dungeon rooms of a play session from one scene component. Awake registers
 * the instance in Global, rescales enemy stats once, writes default player preferences and
 * schedules CreateNewLevel, which hands room building to a RoomCreator component. Room layout is
 * held as tile coordinates in floorVectors, wallVectors and related lists; the pinwheel, wall and
 * spawn helpers read these, and world positions are tiles times scale. currentLevelContainer is
 * the active room: SwitchLevel swaps it for containerToEnable, places the heroes at the passage or
 * waypoint they used, and ends in RevealRoom, which restores physics, music, score submission and
 * first-room loading.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class LevelCreator : MonoBehaviour
{
	/// <summary>
	/// Set to the most recently awakened instance in Awake; GetLevelCreator finds an instance by
	/// tag instead.
	/// </summary>
	public static LevelCreator Global;
	/// <summary>
	/// Seconds Awake waits, through Invoke, before CreateNewLevel runs.
	/// </summary>
	public static float creationDelay = 0.3f;	// 0.3
	
	/// <summary>
	/// Tile coordinates, not world units, of the current room's floor; tiles are multiplied by
	/// scale to get positions, and lookups use Contains, so each one scans the whole list.
	/// </summary>
	public List<UnityEngine.Vector2> floorVectors = new List<UnityEngine.Vector2>();
	public List<UnityEngine.Vector2> wallVectors = new List<UnityEngine.Vector2>();
	public List<GameObject> monsterPrefabs = new List<GameObject>();
	public List<GameObject> blockTrapPrefabs = new List<GameObject>();
	/// <summary>
	/// Candidate spawn tiles; the left-most and right-most helpers return Vector2.zero when this
	/// list is empty.
	/// </summary>
	public List<UnityEngine.Vector2> spawnableVectors = new List<UnityEngine.Vector2>();
	public List<UnityEngine.Vector2> passageFloorVectors = new List<UnityEngine.Vector2>();
	public List<UnityEngine.Vector2> passageWallVectors = new List<UnityEngine.Vector2>();
	public List<UnityEngine.Vector2> vectorsWithHiddenSprites = new List<UnityEngine.Vector2>();
	public List<LevelCreatorRoom> roomsCreated = new List<LevelCreatorRoom>();
	/// <summary>
	/// Columns and rows already used by a pinwheel track; InitialisePinwheel destroys a new
	/// pinwheel whose straight track reuses one.
	/// </summary>
	public List<int> pinwheelXs = new List<int>();
	public List<int> pinwheelYs = new List<int>();
	/// <summary>
	/// Set in Awake to the stored notch count times 50.
	/// </summary>
	public int decalLimit;
    /// <summary>
    /// Added to a room's index in roomsCreated to give the displayed room number and the totals
    /// used for achievements.
    /// </summary>
    public int roomsClearedInPreviousGame = 0;
    public int buildNumber;
    public int numberOfTimesEnemiesHaveLevelledUp = 0;

	/// <summary>
	/// Filled by SetUpcomingRoomsFromRandomSequence, which only appends to it.
	/// </summary>
	public List<LevelCreatorRoom> upcomingRoomsToCreate = new List<LevelCreatorRoom>();
	
	public GameObject wallPrefab;
	public GameObject backgroundRoomTilePrefab;
	public GameObject doorPrefab;
	public GameObject fadeToBlackPrefab;
	public GameObject fadeToBlackCornerPrefab;
	public GameObject levelModifierPrefab;
	public GameObject smallKeyPrefab;
	public GameObject lockedBlockPrefab;
	public GameObject rockSkirtingPrefab;
	
	/// <summary>
	/// Tile-to-world multiplier applied to hero spawn tiles and pinwheel track ends.
	/// </summary>
	public float scale;

	
	/// <summary>
	/// Active room object; most methods read its LevelCreatorRoom without a null check, so they
	/// throw while it is null.
	/// </summary>
	public GameObject currentLevelContainer;
	public LevelCreatorState state;
	public LevelCreatorRoom roomToCreate;
	public GameObject passageFadeToBlackPrefab;
	public Vector2 rightMostPassageFloorVector;
	public Vector2 leftMostPassageFloorVector;
	
	/// <summary>
	/// Room object SwitchLevel activates next; it is cleared once taken.
	/// </summary>
	public GameObject containerToEnable;
	
	/// <summary>
	/// SwitchLevel checks the passage first and uses the waypoint only when the passage is null;
	/// with neither set it logs an error and stops.
	/// </summary>
	public LevelCreatorPassage passageHeroIsEntering;
	public Waypoint waypointHeroIsEntering;
	
	public Hero hero;

	public GameObject zaeriePrefab;
	public GameObject oldMan1Prefab;
	public GameObject levelUpVialPrefab;

	public Sprite lockedDoorDesaturatedSprite;
	
	
	
	
	
	/// <summary>
	/// A sequence is removed from this list when it is chosen, so each one is used at most once
	/// while this component lives.
	/// </summary>
	[HeaderAttribute("Room Sequences")]
	public List<LevelCreatorRoomSequence> roomSequences = new List<LevelCreatorRoomSequence>();


	public MonsterStats archerStats;
	public MonsterStats conductorStats;
	public MonsterStats fireMageStats;
	public MonsterStats ogreStats;
	public MonsterStats zaerieStats;
	public MonsterStats leaperStats;
	public MonsterStats flailKnightStats;
	public MonsterStats feelerStats;
	public MonsterStats bloatStats;

	public MonsterStats hydraStats;
	public MonsterStats jazzaStats;
	public MonsterStats biggunsStats;

	public MonsterStats poisonTrapStats;
	public MonsterStats spikeTrapStats;
	public MonsterStats pinwheelStats;
	
	/// <summary>
	/// Set by LevelUpEnemyStats once the saved and current room totals together exceed 1.
	/// </summary>
	public bool needToSayThatEnemiesAreStronger = false;
	
	public VersionChecker versionChecker;
	
	public List<string> weaponTagsThatTreasureChestsHaveSpawned = new List<string>();
	
	public List<Sprite> bigGemSpritesAvailable = new List<Sprite>();
	public List<BossBody> bossBodies = new List<BossBody>();
	
	public List<int> roomNumbersToLevelUpEnemyStats = new List<int>();
	
	public PrefabMaster prefabMaster;
	
	public float chanceToSpawnWaypoint;
	
	/// <summary>
	/// Returns null when there is no container; Unity's bool test on currentLevelContainer also
	/// treats a destroyed object as absent.
	/// </summary>
	public LevelCreatorRoom CurrentRoom{
		get{
			if (currentLevelContainer)
				return (currentLevelContainer.GetComponent<LevelCreatorRoom>());
			return null;
		}
	}
	
	/// <summary>
	/// Under a monster challenge, the prefab for that challenge is always returned. In a run, each
	/// monsterPrefabs entry is kept only if its type's PrefabEnabler flag is on; entries without a
	/// Monster component are gated by allowPinwheels, and monster types not listed in the inner
	/// switch are never eligible. Logs an error and returns null when nothing qualifies.
	/// </summary>
	public GameObject GetRandomMonsterPrefab(){
		GameObject monsterPrefab = null;
		
		switch (ChallengeManager.Get().currentChallenge.type){
			case ChallengeType.ArcherChallenge:
				monsterPrefab = hero.ui.prefabMaster.archer;
				break;
			case ChallengeType.BloatChallenge:
				monsterPrefab = hero.ui.prefabMaster.bloat;
				break;
			case ChallengeType.ConductorChallenge:
				monsterPrefab = hero.ui.prefabMaster.conductor;
				break;
			case ChallengeType.FeelerChallenge:
				monsterPrefab = hero.ui.prefabMaster.feeler;
				break;
			case ChallengeType.FireMageChallenge:
				monsterPrefab = hero.ui.prefabMaster.fireMage;
				break;
			case ChallengeType.FlailKnightChallenge:
				monsterPrefab = hero.ui.prefabMaster.flailKnight;
				break;
			case ChallengeType.LeaperChallenge:
				monsterPrefab = hero.ui.prefabMaster.leaper;
				break;
			case ChallengeType.OgreChallenge:
				monsterPrefab = hero.ui.prefabMaster.ogre;
				break;
			case ChallengeType.ZaerieChallenge:
				monsterPrefab = hero.ui.prefabMaster.zaerie;
				break;
			default:	// In a run
				List<GameObject> possibleMonsterObjects = new List<GameObject>();
				// The run branch needs currentLevelContainer to hold a LevelCreatorRoom, because
				// the feeler case reads it.
				LevelCreatorRoom room = currentLevelContainer.GetComponent<LevelCreatorRoom>();
				foreach (GameObject go in monsterPrefabs){
					Monster monster = go.GetComponent<Monster>();
					bool eligible = false;
					if (monster){
						switch(monster.monsterType){
							case MonsterType.Archer:
								if (PrefabEnabler.Get().allowArchers)
									eligible = true;
								break;
							case MonsterType.Bloat:
								if (PrefabEnabler.Get().allowBloats)
									eligible = true;
								break;
							case MonsterType.Conductor:
								if (PrefabEnabler.Get().allowConductors)
									eligible = true;
								break;
							case MonsterType.Feeler:
								// The cap is refreshed before each feeler check, and feelers stay
								// ineligible once feelerCount reaches maxFeelers.
								room.SetMaxFeelers();
								if (PrefabEnabler.Get().allowFeelers && room.feelerCount < room.maxFeelers){
									eligible = true;
								}
								break;
							case MonsterType.FireMage:
								if (PrefabEnabler.Get().allowFireMages)
									eligible = true;
								break;
							case MonsterType.FlailKnight:
								if (PrefabEnabler.Get().allowFlailKnights)
									eligible = true;
								break;
							case MonsterType.Leaper:
								if (PrefabEnabler.Get().allowLeapers)
									eligible = true;
								break;
							case MonsterType.Ogre:
								if (PrefabEnabler.Get().allowOgres)
									eligible = true;
								break;
							case MonsterType.Zaerie:
								if (PrefabEnabler.Get().allowZaeries)
									eligible = true;
								break;
						}
					}else{
						if (PrefabEnabler.Get().allowPinwheels)
							eligible = true;
					}
					
					if (eligible)
						possibleMonsterObjects.Add(go);
				}
				
				if (possibleMonsterObjects.Count == 0){
					Debug.LogError("Error: possibleMonsterObjects.Count is 0.");
				}else{
					// Integer Random.Range excludes the upper bound, so every index from 0 to
					// Count-1 can be drawn.
					monsterPrefab = possibleMonsterObjects[UnityEngine.Random.Range(0, possibleMonsterObjects.Count)];
				}
			
				break;
		}
		
		return monsterPrefab;
	}
	
	/// <summary>
	/// Shows the generating text, then loads the named dungeon scene through Application.LoadLevel,
	/// which replaces the current scene.
	/// </summary>
	public void LoadNewLevel(){
		GeneratingNewDungeon.ShowText();
		
		Application.LoadLevel("Dungeon-Day14");
	}
	
	public static LevelCreator GetLevelCreator(){
		GameObject go = GameObject.FindWithTag("LevelCreator");
		return (go != null) ? go.GetComponent<LevelCreator>() : null;
	}
	
	/// <summary>
	/// Null objects are ignored. With no current room the object is unparented to the scene root,
	/// so activating or deactivating a room does not affect it.
	/// </summary>
	public void AddToCurrentLevel(GameObject go){
		if (go != null){
			if (currentLevelContainer != null){
				go.transform.parent = currentLevelContainer.transform;
			}else{
				go.transform.parent = null;
			}
		}
	}
	
	/// <summary>
	/// Example: roomsClearedInPreviousGame 10 and the current room at index 2 gives 12. A room
	/// missing from roomsCreated gives IndexOf -1, so 9.
	/// </summary>
	public int GetCurrentRoomNumber(){
		return roomsClearedInPreviousGame + roomsCreated.IndexOf(currentLevelContainer.GetComponent<LevelCreatorRoom>());
	}

    /// <summary>
    /// The base is 10, plus a roll of 3 to 10 for each soul group held or turned in (integer Range
    /// excludes 11). The damage is 10 to 20 percent of that, rounded up, then halved and floored
    /// for traps, and never below 1. Example: 2 groups and a roll of 5 give 20; times 0.15 gives 3,
    /// and a trap gets 1. With no souls a trap's floor of 0.5 is 0, lifted to 1.
    /// </summary>
    public int AssignRandomDamage(bool forTrap, ElementType element) {
        int damage = hero.maxHealth;
        damage = 10;
        damage += (hero.soulGroups.Count + hero.soulGroupsTurnedIn) * UnityEngine.Random.Range(3, 11);
        int finalDamage = Mathf.CeilToInt(damage * UnityEngine.Random.Range(0.1f, 0.2f));

        if (forTrap) {
            finalDamage = Mathf.FloorToInt(finalDamage * 0.5f);
        }

        if (finalDamage < 1) {
            finalDamage = 1;
        }

        return finalDamage;
    }

    /// <summary>
    /// Starts at 1, plus 3 to 6 per soul group for normal enemies, or always 6 for bosses because
    /// the upper bound 7 is excluded. Bosses multiply by 50; others multiply by 2.5 to 5.5, rounded
    /// up; the result is at least 3. Example: 2 groups and a roll of 4 give 9, and times 3.0 gives
    /// 27; a boss with 2 groups gets 13 times 50, which is 650.
    /// </summary>
    public int AssignRandomHealth(bool forBoss) {
        int health = 1;
        health += (hero.soulGroups.Count + hero.soulGroupsTurnedIn) * UnityEngine.Random.Range((!forBoss) ? 3 : 6, 7);
        if (health < 1) {
            health = 1;
        }

        int scaledHealth = 0;
        if (forBoss) {
            scaledHealth = health * 50;
        }
        else {
            scaledHealth = (int)Mathf.Ceil(health * UnityEngine.Random.Range(2.5f, 5.5f));
        }

        if (scaledHealth < 3) {
            scaledHealth = 3;
        }

        return scaledHealth;
    }

    /// <summary>
    /// Each stat becomes the larger of its old value plus a step and a fresh roll, so health and
    /// damage never fall and usually rise by at least 1. jazzaStats damage steps by 0, so it can
    /// stay the same.
    /// </summary>
    public void LevelUpEnemyStats() {
        numberOfTimesEnemiesHaveLevelledUp++;

        archerStats.health = Mathf.Max(archerStats.health + 1, AssignRandomHealth(false));
        archerStats.damage = Mathf.Max(archerStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));

        bloatStats.health = Mathf.Max(bloatStats.health + 1, AssignRandomHealth(false));
        bloatStats.damage = Mathf.Max(bloatStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));

        conductorStats.health = Mathf.Max(conductorStats.health + 1, AssignRandomHealth(false));
        conductorStats.damage = Mathf.Max(conductorStats.damage + 1, AssignRandomDamage(false, ElementType.Lightning));

        feelerStats.health = Mathf.Max(feelerStats.health + 1, AssignRandomHealth(false));
        feelerStats.damage = Mathf.Max(feelerStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));

        fireMageStats.health = Mathf.Max(fireMageStats.health + 1, AssignRandomHealth(false));
        fireMageStats.damage = Mathf.Max(fireMageStats.damage + 1, AssignRandomDamage(false, ElementType.Fire));

        leaperStats.health = Mathf.Max(leaperStats.health + 1, AssignRandomHealth(false));
        leaperStats.damage = Mathf.Max(leaperStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));

        flailKnightStats.health = Mathf.Max(flailKnightStats.health + 1, AssignRandomHealth(false));
        flailKnightStats.damage = Mathf.Max(flailKnightStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));

        ogreStats.health = Mathf.Max(ogreStats.health + 1, AssignRandomHealth(false));
        ogreStats.damage = Mathf.Max(ogreStats.damage + 1, AssignRandomDamage(false, ElementType.Acid));

        // Zaerie rolls are cut to a third (floored for health, rounded up for damage), then
        // clamped to at least 3 health and 1 damage.
        zaerieStats.health = Mathf.Max(zaerieStats.health + 1, Mathf.FloorToInt(AssignRandomHealth(false) * 0.33f));
        zaerieStats.damage = Mathf.Max(zaerieStats.damage + 1, Mathf.CeilToInt(AssignRandomDamage(false, ElementType.Physical) * 0.33f));
        if (zaerieStats.damage < 1) {
            zaerieStats.damage = 1;
        }

        if (zaerieStats.health < 3) {
            zaerieStats.health = 3;
        }

        hydraStats.health = Mathf.Max(hydraStats.health + 1, AssignRandomHealth(true));
        hydraStats.damage = Mathf.Max(hydraStats.damage + 1, AssignRandomDamage(false, ElementType.Acid));

        jazzaStats.health = Mathf.Max(jazzaStats.health + 4, AssignRandomHealth(true));
        jazzaStats.damage = Mathf.Max(jazzaStats.damage, AssignRandomDamage(false, ElementType.Lightning));

        biggunsStats.health = Mathf.Max(biggunsStats.health + 3, AssignRandomHealth(true));
        biggunsStats.damage = Mathf.Max(biggunsStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));

        // Trap rolls are halved through forTrap, and the stored value steps up by 1 or 2 because
        // Range(1,3) excludes 3.
        int poisonTrapDamage = Mathf.Max(poisonTrapStats.damage + UnityEngine.Random.Range(1, 3), AssignRandomDamage(true, ElementType.Acid));
        int spikeTrapDamage = Mathf.Max(spikeTrapStats.damage + UnityEngine.Random.Range(1, 3), AssignRandomDamage(true, ElementType.Physical));
        int pinwheelDamage = Mathf.Max(pinwheelStats.damage + UnityEngine.Random.Range(1, 3), AssignRandomDamage(true, ElementType.Physical));
        // A trap whose stored damage is below 1 is reset to 1 instead of taking the new value.
        poisonTrapStats.damage = (poisonTrapStats.damage >= 1) ? poisonTrapDamage : 1;
        spikeTrapStats.damage = (spikeTrapStats.damage >= 1) ? spikeTrapDamage : 1;
        pinwheelStats.damage = (pinwheelStats.damage >= 1) ? pinwheelDamage : 1;
        if ((this.roomsCreated.Count + this.roomsClearedInPreviousGame) > 1) {
            this.needToSayThatEnemiesAreStronger = true;
        }
    }
	
	/// <summary>
	/// Order matters: hero and prefabMaster are found before LevelUpEnemyStats and the version
	/// checker use them, and the preferences are settled before decalLimit is computed and the
	/// first room is scheduled.
	/// </summary>
	public void Awake(){
		Global = this;
		
		hero = Hero.GetHero();
		
		numberOfTimesEnemiesHaveLevelledUp = 0;

		prefabMaster = PrefabMaster.GetPrefabMaster();
		
		// Reuses a tagged VersionChecker if one exists, otherwise instantiates one from
		// prefabMaster; either way it is parented under this object.
		GameObject vc = GameObject.FindGameObjectWithTag("VersionChecker");
		if (vc != null){
			versionChecker = vc.GetComponent<VersionChecker>();
		}else{
			versionChecker = GameObject.Instantiate(prefabMaster.versionChecker).GetComponent<VersionChecker>() as VersionChecker;
		}
		versionChecker.transform.parent = this.transform;
		
		LevelUpEnemyStats();

		bool setPlayerPrefs = false;
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a missing or zero value becomes 1. A
		// stored -1 for sound effects mutes the listener instead.
		if (PlayerPrefs.GetInt("enableMusic") == 0){
			PlayerPrefs.SetInt("enableMusic", 1);
		}
		if (PlayerPrefs.GetInt("enableSoundEffects") == 0){
			PlayerPrefs.SetInt("enableSoundEffects", 1);
		}else if (PlayerPrefs.GetInt("enableSoundEffects") == -1){
			AudioListener.volume = 0;
		}
		// Each HasKey block writes a default only for a key that has never been stored, and flags
		// a save.
		if (!PlayerPrefs.HasKey("AutoEquipBetterLoot")){
			PlayerPrefs.SetInt("AutoEquipBetterLoot", 1);
			setPlayerPrefs = true;
		}
		
		if (!PlayerPrefs.HasKey("ChosenItemComparisonAttributeType")){
			int itemAttributeType = (int)DecisionItem.AttributeType.Damage;
			PlayerPrefs.SetInt("ChosenItemComparisonAttributeType", itemAttributeType);
			setPlayerPrefs = true;
		}
		
		// One-time setup keyed on a stored flag. The decal notch default depends on a device tag,
		// mobile buttons and Game.IsJump, checked in that order, with 8 as the fallback.
		if (PlayerPrefs.GetInt("Version303_Initialised") == 0){
            PlayerPrefs.SetInt("Version303_Initialised", 1);

            if (GameObject.FindWithTag("IS_AMAZON_FIRE_TV") != null) {
                PlayerPrefs.SetInt("DecalLimitNotches", 2);
            }else if (hero.mobileButtonArea != null){
				PlayerPrefs.SetInt("DecalLimitNotches", 6);
			}else if (Game.IsJump){
				PlayerPrefs.SetInt("DecalLimitNotches", 5);
			}else{
				PlayerPrefs.SetInt("DecalLimitNotches", 8);
			}
			setPlayerPrefs = true;
		}
		
		if (!PlayerPrefs.HasKey("UpDownNavigatesWeaponWheel")){
			PlayerPrefs.SetInt("UpDownNavigatesWeaponWheel", -1);
			setPlayerPrefs = true;
		}
		
		// The stored value is applied to QualitySettings whether it was just defaulted to 0 or was
		// already present.
		if (!PlayerPrefs.HasKey("AntiAliasingAmount")){
			int antiAliasingAmount = 0;
			PlayerPrefs.SetInt("AntiAliasingAmount", antiAliasingAmount);
			QualitySettings.antiAliasing = antiAliasingAmount;
			setPlayerPrefs = true;
		}else{
			QualitySettings.antiAliasing = PlayerPrefs.GetInt("AntiAliasingAmount");
		}

        if (!PlayerPrefs.HasKey("Hero0_AllowVibration")) {
            PlayerPrefs.SetInt("Hero0_AllowVibration", 1);
            PlayerPrefs.SetInt("Hero1_AllowVibration", 1);
            PlayerPrefs.SetInt("Hero2_AllowVibration", 1);
            PlayerPrefs.SetInt("Hero3_AllowVibration", 1);
            setPlayerPrefs = true;
        }
		
		// Saves through PlayerPrefsManager only when at least one default was added above.
		if (setPlayerPrefs)
			PlayerPrefsManager.SavePlayerPrefs();
		
		// Example: 8 notches give a limit of 400, and 2 give 100.
		decalLimit = PlayerPrefs.GetInt("DecalLimitNotches") * 50;
		
		state = LevelCreatorState.Idle;
		// Invoke calls by method name, so renaming CreateNewLevel breaks this without a compile
		// error.
		Invoke("CreateNewLevel", creationDelay);
	}

	/// <summary>
	/// Returns the floor tile with the largest y; on ties the first one in list order wins, because
	/// the comparison is strict.
	/// </summary>
	public UnityEngine.Vector2 GetTopMostFloorVector() {
		UnityEngine.Vector2 result = UnityEngine.Vector2.zero;
		bool hasResult = false;
		foreach (UnityEngine.Vector2 floorVector in this.floorVectors) {
			// The hasResult flag makes the first element seed the result, so negative coordinates work. An
			// empty list returns Vector2.zero.
			if (!hasResult || floorVector.y > result.y) {
				result = floorVector;
				hasResult = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Same scan over spawnableVectors for the smallest x. The strict comparison keeps the earliest
	/// tile on ties, and an empty list returns Vector2.zero.
	/// </summary>
	public UnityEngine.Vector2 GetLeftMostSpawnableVector() {
		UnityEngine.Vector2 result = UnityEngine.Vector2.zero;
		bool hasResult = false;
		foreach (UnityEngine.Vector2 spawnableVector in this.spawnableVectors) {
			if (!hasResult || spawnableVector.x < result.x) {
				result = spawnableVector;
				hasResult = true;
			}
		}
		return result;
	}
	
	public UnityEngine.Vector2 GetRightMostSpawnableVector() {
		UnityEngine.Vector2 result = UnityEngine.Vector2.zero;
		bool hasResult = false;
		foreach (UnityEngine.Vector2 spawnableVector in this.spawnableVectors) {
			if (!hasResult || spawnableVector.x > result.x) {
				result = spawnableVector;
				hasResult = true;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Stops the lead hero and sets its x scale to -1 for a Right-side passage and 1 otherwise. It
	/// then places the hero 0.25 units below the scaled spawn tile, snaps the camera there, and
	/// moves every other hero to the same point with zero velocity.
	/// </summary>
	public void PositionHeroOnPassage() {
		this.hero.GetComponent<Rigidbody2D>().velocity = UnityEngine.Vector2.zero;
		Vector3 localScale = this.hero.transform.localScale;
		localScale.x = ((this.passageHeroIsEntering.side != LevelCreatorPassageSide.Right) ? 1 : -1);
		this.hero.transform.localScale = localScale;
		this.hero.transform.position = new Vector3(this.passageHeroIsEntering.heroSpawnVector.x * this.scale, this.passageHeroIsEntering.heroSpawnVector.y * this.scale, 0f) - new Vector3(0f, 0.25f, 0f);
		this.hero.ui.cameraContainer.transform.position = this.hero.transform.position;
		foreach (Hero otherHero in this.hero.ui.gameInfo.heroes) {
			if (otherHero != this.hero) {
				otherHero.GetComponent<Rigidbody2D>().velocity = UnityEngine.Vector2.zero;
				otherHero.transform.position = this.hero.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Same placement as the passage version, without the scale change.
	/// </summary>
	public void PositionHeroOnWaypoint() {
		this.hero.GetComponent<Rigidbody2D>().velocity = UnityEngine.Vector2.zero;
		this.hero.transform.position = new Vector3(this.waypointHeroIsEntering.heroSpawnVector.x * this.scale, this.waypointHeroIsEntering.heroSpawnVector.y * this.scale, 0f) - new Vector3(0f, 0.25f, 0f);
		this.hero.ui.cameraContainer.transform.position = this.hero.transform.position;
		foreach (Hero otherHero in this.hero.ui.gameInfo.heroes) {
			if (otherHero != this.hero) {
				otherHero.GetComponent<Rigidbody2D>().velocity = UnityEngine.Vector2.zero;
				otherHero.transform.position = this.hero.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Heroes sit on layer 22 during the swap and return to 13 at the end. The container swap and
	/// UpdateRoomNameGUI come before the return message, because that message compares the GUI room
	/// name with the localised Home name. With neither a passage nor a waypoint set, the method
	/// logs an error and returns before revealing the room.
	/// </summary>
	public void SwitchLevel() {
		foreach (Hero eachHero in this.hero.ui.gameInfo.heroes) {
			eachHero.gameObject.layer = 22;
		}
		this.currentLevelContainer.SetActive(false);
		this.currentLevelContainer = this.containerToEnable;
		this.containerToEnable = null;
		this.UpdateRoomNameGUI();
		this.currentLevelContainer.SetActive(true);
		if (this.passageHeroIsEntering != null) {
			this.PositionHeroOnPassage();
		}
		else {
			if (!(this.waypointHeroIsEntering != null)) {
				Debug.LogError("Hero is not set to enter a passage nor waypoint!");
				return;
			}
			this.PositionHeroOnWaypoint();
		}
		
		// After placement, a passage re-enables its fade trigger's collider. A waypoint plays its
		// arrival sound, restarts each hero's HeroIsWaypointing with isDeparting false, and stamps
		// the finish time.
		if (passageHeroIsEntering != null){
			this.passageHeroIsEntering.fadeToBlack.GetComponent<BoxCollider2D>().enabled = true;
		}else if (waypointHeroIsEntering != null){
			hero.ui.vm.PlaySoundEffect(waypointHeroIsEntering.arrivalSound);
			foreach (Hero hero in hero.ui.gameInfo.heroes) {
				hero.gameObject.GetComponent<HeroIsWaypointing>().isDeparting = false;
				hero.gameObject.GetComponent<HeroIsWaypointing>().enabled = true;
				hero.timeFinishedWaypointing = Time.time;
			}
		}
		
		this.hero.ui.combatLog.AddEntry(string.Empty);
		
		string returnMessage;
		
		if (hero.ui.roomName.GetComponent<GUIText>().text == LanguageManager.GetLocalisedRoomNameFromEnglishRoomName("Home")) {
			returnMessage = LanguageManager.GetString("Room_YouReturnedHome");
		}
		else {
			StringBuilder sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Room_YouReturnedToRoomName"));
			// The localised template carries a %ROOM_NAME% placeholder, which is replaced by the
			// displayed room name.
			sb.Replace("%ROOM_NAME%", hero.ui.roomName.GetComponent<GUIText>().text);
			returnMessage = sb.ToString();
		}
		
		hero.ui.combatLog.AddEntryWithTextures(returnMessage, hero.ui.combatLog.wallTexture, null, null);
		this.RevealRoom();

        foreach (Hero hero2 in hero.ui.gameInfo.heroes) {
            hero2.gameObject.layer = 13;
        }
	}
	
	/// <summary>
	/// Delays RevealRoom by 0.25 seconds through Invoke by name.
	/// </summary>
	public void RevealRoomInAMoment() {
		Invoke("RevealRoom", 0.25f);
	}
	
	/// <summary>
	/// Acts only in the Encampment room. A character's active state changes only when it differs
	/// from the manager's show flag, and null characters are skipped.
	/// </summary>
	public void ApplyHomeTownManagerSettings(){
		LevelCreatorRoom lvlCreatorRoom = currentLevelContainer.GetComponent<LevelCreatorRoom>();
		if (lvlCreatorRoom.prefab == LevelCreatorRoomPrefab.Encampment){
			HomeTownManager htm = hero.ui.homeTownManager;
			
			if (htm.ladyT != null &&  htm.showLadyT != htm.ladyT.gameObject.activeSelf)
				htm.ladyT.gameObject.SetActive(htm.showLadyT);
			if (htm.mrBigguns != null && htm.showMrBigguns != htm.mrBigguns.gameObject.activeSelf)
				htm.mrBigguns.gameObject.SetActive(htm.showMrBigguns);
		}
	}
	
	/// <summary>
	/// Once six or more rooms exist, destroys every child of the room at index Count - 5, four
	/// places before the newest, and marks that room emptied; the room object itself stays.
	/// Example: with 6 rooms index 1 is emptied, and with 7 rooms index 2. Index 0 is never chosen.
	/// </summary>
	public void EmptyAnOldRoomIfNeeded(){
		int maxTimesCreated = 6;
		
		if (roomsCreated.Count >= maxTimesCreated){
			Debug.Log ("Emptying room...");
			
			int mrHuntIndex = roomsCreated.Count - maxTimesCreated + 1;
			Debug.Log ("Room index to empty: " + mrHuntIndex);
			
			LevelCreatorRoom toEmptyFinal = roomsCreated[mrHuntIndex];

			// Passing true includes inactive children. The result also holds the room's own
			// Transform, which the check skips.
			foreach(Transform child in toEmptyFinal.transform.GetComponentsInChildren<Transform>(true)){
				if (child.gameObject != toEmptyFinal.gameObject){
					Destroy (child.gameObject);
				}
			}
			toEmptyFinal.hasBeenEmptied = true;
			Debug.Log ("LevelCreatorRoom " + toEmptyFinal.roomName + " has been emptied.");
		}else{
			Debug.Log ("Not emptying a room.");
		}
	}
	
	/// <summary>
	/// An object tagged QUICK_RESTART suppresses the overlay hide, the music start and the big room
	/// text. The state returns to Idle, the container is activated, and every hero's Rigidbody2D is
	/// made non-kinematic.
	/// </summary>
	public void RevealRoom() {

        ChallengeManager.Get().transitioningIntoChallenge = false;

		MyUI heroUi = hero.ui;
		GameObject quickRestartGameObject = GameObject.FindWithTag("QUICK_RESTART");
		if (quickRestartGameObject == null) {
			heroUi.bigBlackScreenOverlay.HideOverlay(hero);
		}
		state = LevelCreatorState.Idle;
		
		if (!currentLevelContainer.activeSelf) {
			currentLevelContainer.SetActive(true);
		}
		
		ApplyHomeTownManagerSettings();
		
		foreach (Hero hero in hero.ui.gameInfo.heroes) {
			Rigidbody2D rBody = hero.GetComponent<Rigidbody2D>();
			if (rBody.isKinematic) {
				rBody.isKinematic = false;
			}
		}
		
		// Music starts only if the room's AudioSource is not already playing, so revealing the
		// same room again does not restart it.
		if (quickRestartGameObject == null && !currentLevelContainer.GetComponent<AudioSource>().isPlaying) {
			currentLevelContainer.GetComponent<AudioSource>().enabled = true;
			hero.ui.vm.PlayMusic(currentLevelContainer.GetComponent<AudioSource>());
		}
		
		if (quickRestartGameObject == null) {
			heroUi.bigRoomText.Show();
		}
		
		// The count used here is the saved and current room total minus 1. When it equals exactly
		// 10, 20 and so on up to 60, the code sends a reached message, a timed room score and a
		// speedrun entry whose first element is 1 to 6. Example: 10 rooms cleared before and 1
		// created gives 10.
		if (hero.CanSubmitAchievements()) {
			List<int> send = new List<int>();
			send.Add(1);
			// Elapsed time adds the saved game's time to the time since the hero spawned, floored
			// to whole seconds.
			send.Add(Mathf.FloorToInt(Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame));
			if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 10) {
				hero.ui.achievementHelper.SendMessage("Reached10Rooms");
				hero.ui.achievementHelper.SendMessage("Submit10RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
				send [0] = 1;
				hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", send);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 20) {
				hero.ui.achievementHelper.SendMessage("Reached20Rooms");
				hero.ui.achievementHelper.SendMessage("Submit20RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
				send [0] = 2;
				hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", send);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 30) {
				hero.ui.achievementHelper.SendMessage("Reached30Rooms");
				hero.ui.achievementHelper.SendMessage("Submit30RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
				send [0] = 3;
				hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", send);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 40) {
				hero.ui.achievementHelper.SendMessage("Reached40Rooms");
				hero.ui.achievementHelper.SendMessage("Submit40RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
				send [0] = 4;
				hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", send);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 50) {
				hero.ui.achievementHelper.SendMessage("Reached50Rooms");
				hero.ui.achievementHelper.SendMessage("Submit50RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
				send [0] = 5;
				hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", send);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 60) {
				hero.ui.achievementHelper.SendMessage("Reached60Rooms");
				hero.ui.achievementHelper.SendMessage("Submit60RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
				send [0] = 6;
				hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", send);
			}
		}else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 > 1 && GameObject.FindWithTag("CHALLENGE_MODE_IS_ACTIVE") != null) {
			if (GameObject.FindWithTag("IS_STEAM") != null) {
				List<int> send = new List<int>();
				send.Add(ChallengeManager.Get().currentChallenge.steamLeaderboardIndex);
				send.Add(ChallengeManager.Get().currentChallenge.highestRoomReached);
				send.Add(ChallengeManager.Get().GetTotalPoints());
				hero.ui.achievementHelper.SendMessage("SubmitScoreToChallengeLeaderboard", send);
			}
			else if (Game.IsSignedIntoGameCenter) {
				HighScoreSubmitter highScoreSubmitter = new GameObject().AddComponent<HighScoreSubmitter>();
				highScoreSubmitter.gameObject.name = "HighScoreSubmitter";
				DontDestroyOnLoad(highScoreSubmitter.gameObject);
				Debug.Log("Telling submitter to submit Challenge score to iOS leaderboard.");
				highScoreSubmitter.SubmitChallengeScoreToIosLeaderboard();
			}
		}
		
		// Runs only for the first room created: a quick restart rebuilds the starting state in
		// place, otherwise the saved game is loaded.
		if (roomsCreated.Count == 1) {
			if (quickRestartGameObject != null) {
				hero.ui.punisher.UpdateConversation();
				Destroy(GameObject.FindWithTag("SmallKey"));
				// Needs at least two LockedBlock objects and uses the second one in the find
				// result; its trigger is disabled and its parent raised 2.66 units.
				LockedBlockTrigger lockedBlockTrigger = GameObject.FindGameObjectsWithTag("LockedBlock")[1].GetComponent<LockedBlockTrigger>();
				lockedBlockTrigger.GetComponent<BoxCollider2D>().enabled = false;
				Vector3 position = lockedBlockTrigger.transform.parent.position;
				position.y += 2.66f;
				lockedBlockTrigger.transform.parent.position = position;
				// Each sacrificed kitten adds 10 max health, and heroes are healed to full.
				// Example: 3 kittens add 30.
				int kittensToKill = quickRestartGameObject.GetComponent<QuickRestart>().kittensToKill;
				GameObject.FindWithTag("PixelKittenBasket").GetComponent<PixelKittenBasket>().DestroyKittensFromResumingGame(kittensToKill);
				foreach (Hero hero in hero.ui.gameInfo.heroes) {
					hero.kittensSacrificed = kittensToKill;
					hero.maxHealth += kittensToKill * 10;
					hero.health = hero.maxHealth;
				}

                // The elevator is snapped to its target position with the top door closed and the
                // bottom door open, with door sounds turned off.
                Elevator elevator = GameObject.FindWithTag("Elevator").GetComponent<Elevator>();
                elevator.transform.position = elevator.buttonPanel.elevatorTargetPosition;
                elevator.topDoor.playSound = false;
                elevator.topDoor.Close();
                elevator.bottomDoor.playSound = false;
                elevator.bottomDoor.Open();
                elevator.isUp = false;
                // Heroes are placed 1.5 units to the right of the fade trigger named exactly
                // "PassageFadeToBlack Right"; the loop stops at the first match.
                GameObject[] fadeTriggers = GameObject.FindGameObjectsWithTag("PassageFadeToBlack");
				for (int i = 0; i < fadeTriggers.Length; i++) {
					GameObject fadeTrigger = fadeTriggers[i];
					if (fadeTrigger.name == "PassageFadeToBlack Right") {
						foreach (Hero hero2 in hero.ui.gameInfo.heroes) {
							hero2.transform.position = fadeTrigger.transform.position + (Vector3)new Vector2(1.5f, 0f);
						}
						break;
					}
				}
			}else {
				GameSaver.global.LoadGame();
			}
		}
		currentLevelContainer.GetComponent<LevelCreatorRoom>().RepositionActiveSouls();
		// needToReinit is set before the off-on toggle, so it is already true when the merchant's
		// disable and enable callbacks run.
		hero.homeTownMerchant.needToReinit = true;
		hero.homeTownMerchant.gameObject.SetActive(false);
		hero.homeTownMerchant.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Does nothing without intro clips. Plays the first clip, which ignores listener volume, while
	/// the listener is lowered to 0.25. It schedules the hero's volume restore for the clip length
	/// plus 0.15 seconds, and enables this component so Update chains the remaining clips.
	/// </summary>
	public void PlayIntroSpeechClips(){
		LevelCreatorRoom lvlCreatorRoom = currentLevelContainer.GetComponent<LevelCreatorRoom>();
		if (lvlCreatorRoom.introSpeechClips.Count != 0){
			hero.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			AudioListener.volume = 0.25f;
			GetComponent<AudioSource>().clip = lvlCreatorRoom.introSpeechClips[0];
			GetComponent<AudioSource>().ignoreListenerVolume = true;
			
			hero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());
			
			hero.Invoke("RestoreAudioListenerVolume",  GetComponent<AudioSource>().clip.length + 0.15f);
			
			this.gameObject.GetComponent<LevelCreator>().enabled = true;
		}
	}
	
	/// <summary>
	/// While enabled, each frame with no clip playing moves to the next intro clip, or disables
	/// this component after the last one. A clip missing from the list gives IndexOf -1, so the
	/// first clip plays; with an empty list, -1 equals Count - 1 and the component is disabled.
	/// </summary>
	public void Update(){
		if (!GetComponent<AudioSource>().isPlaying){
			if (currentLevelContainer == null){
				GetComponent<LevelCreator>().enabled = false;
				return;
			}
			LevelCreatorRoom lvlCreatorRoom = currentLevelContainer.GetComponent<LevelCreatorRoom>();
			int index = lvlCreatorRoom.introSpeechClips.IndexOf(GetComponent<AudioSource>().clip);
			if (index == lvlCreatorRoom.introSpeechClips.Count - 1){
				GetComponent<LevelCreator>().enabled = false;
			}else{
				GetComponent<AudioSource>().clip = lvlCreatorRoom.introSpeechClips[index + 1];
				
				hero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());
			}
		}
	}
	
	/// <summary>
	/// Rooms after index 0 show a localised room-number label, with the localised room name
	/// appended when roomName is not empty. The first room, or one missing from roomsCreated, shows
	/// only its localised name.
	/// </summary>
	public void UpdateRoomNameGUI(){
		if (currentLevelContainer != null){
			LevelCreatorRoom lvlCreatorRoom = currentLevelContainer.GetComponent<LevelCreatorRoom>();
			int roomIndex = roomsCreated.IndexOf(lvlCreatorRoom);

			string roomLabel = string.Empty;
			StringBuilder sb;

			if (roomIndex > 0){
                sb = new StringBuilder();

				if (lvlCreatorRoom.roomName.Length==0){
					sb.Append(LanguageManager.GetString("Room_RoomAndNumber"));
					sb.Replace("%NUMBER%", GetCurrentRoomNumber().ToString());
				}else{
					sb.Append(LanguageManager.GetString("Room_RoomAndNumber_Colon"));
					sb.Replace("%NUMBER%", GetCurrentRoomNumber().ToString());
					sb.Append("  ");
					sb.Append(LanguageManager.GetLocalisedRoomNameFromEnglishRoomName(lvlCreatorRoom.roomName));
				}
                roomLabel = sb.ToString();
                
			}else{
				roomLabel += LanguageManager.GetLocalisedRoomNameFromEnglishRoomName(lvlCreatorRoom.roomName);
			}
			
			hero.ui.newCanvas.roomCornerInfoText.text = roomLabel;
			
			GUIText roomNameText = hero.ui.roomName.GetComponent<GUIText>();
            RoomNumber roomNumber = hero.ui.roomName.GetComponent<RoomNumber>();
            roomNameText.text = roomLabel;
			// The background inset width is set to the negative of the text width plus 20 pixels,
			// so 180 pixels of text give -200.
			Rect tmpRect = roomNumber.GetBackground().pixelInset;
			tmpRect.width = -(roomNameText.GetScreenRect().width + 20);
			roomNumber.GetBackground().pixelInset = tmpRect;
		}
	}
	
	/// <summary>
	/// Reads the last entry in roomsCreated; returns false when the list is empty.
	/// </summary>
	public bool PreviousRoomHasAWaypoint(){
		if (roomsCreated.Count == 0)
			return false;
		else
			return roomsCreated[roomsCreated.Count-1].hasAWaypoint;
	}
	
	/// <summary>
	/// Falls back to four forest rooms when no sequences remain, no room has been created yet, or
	/// the Shield challenge is active. Otherwise a random sequence is removed from roomSequences
	/// and its rooms are appended in order. The upcoming list is never cleared here.
	/// </summary>
	public void SetUpcomingRoomsFromRandomSequence(){
        if (roomSequences.Count == 0 || roomsCreated.Count == 0 || ChallengeManager.Get().currentChallenge.type == ChallengeType.ShieldChallenge) {
			for (int fallbackRoomCount = 4, i = 0; i < fallbackRoomCount; i++) {
				this.upcomingRoomsToCreate.Add(this.prefabMaster.forestRoom.GetComponent<LevelCreatorRoom>());
			}
        } else {
			LevelCreatorRoomSequence levelCreatorRoomSequence = roomSequences[UnityEngine.Random.Range(0, this.roomSequences.Count)];
			this.roomSequences.Remove(levelCreatorRoomSequence);
			for (int i = 0; i < levelCreatorRoomSequence.rooms.Count; i++) {
				LevelCreatorRoom room = levelCreatorRoomSequence.rooms[i];
				this.upcomingRoomsToCreate.Add(room);
			}
		}
    }
	
	/// <summary>
	/// Adds a new RoomCreator component on every call and hands it to the loading bar before
	/// CreateRoom. The lead hero is on layer 22 only while that call runs.
	/// </summary>
	public void CreateNewLevel(){
		this.hero.gameObject.layer = 22;
		RoomCreator roomCreator = base.gameObject.AddComponent<RoomCreator>();
		this.hero.ui.loadingBar.roomCreator = roomCreator;
		roomCreator.CreateRoom();
		this.hero.gameObject.layer = 13;
	}
	
	/// <summary>
	/// Intro clips start first, and RevealRoom runs whether or not there are any.
	/// </summary>
	public void FinishCreatingRoomAndReveal(){
		if (this.roomToCreate.introSpeechClips.Count != 0) {
			this.PlayIntroSpeechClips();
		}
		this.RevealRoom();
	}

	/// <summary>
	/// Float Random.Range includes both ends, so the chance is about 8 percent in the Zaerie
	/// challenge and 4 percent otherwise.
	/// </summary>
	public bool WeShouldSpawnAZaerie() {
		if (ChallengeManager.Get().currentChallenge.type == ChallengeType.ZaerieChallenge) {
			return (UnityEngine.Random.Range(0f, 1f) <= 0.08f);
		}
		return (UnityEngine.Random.Range(0f, 1f) <= 0.04f);
	}
	
	/// <summary>
	/// Parents the pinwheel to the room and copies the current pinwheel damage. It then traces a
	/// straight track through a random floor tile in a random open direction, walking both ways
	/// until the next tile is not floor. Example: start (3,5), direction (1,0) and floor from x 1
	/// to 6 on row 5 give ends (6,5) and (1,5), which are scaled into positionA and positionB.
	/// </summary>
	public void InitialisePinwheel(Pinwheel pinwheel) {
		pinwheel.Init(this.hero);
		pinwheel.transform.parent = this.currentLevelContainer.transform;
		pinwheel.damage = this.pinwheelStats.damage;
		// The chosen tile must have at least one floor neighbour, or openDirections is empty and indexing it
		// throws.
		UnityEngine.Vector2 startTile = this.floorVectors[UnityEngine.Random.Range(0, this.floorVectors.Count)];
		List<UnityEngine.Vector2> openDirections = new List<UnityEngine.Vector2>();
		if (this.floorVectors.Contains(startTile + new UnityEngine.Vector2(0f, 1f))) {
			openDirections.Add(new UnityEngine.Vector2(0f, 1f));
		}
		if (this.floorVectors.Contains(startTile + new UnityEngine.Vector2(1f, 0f))) {
			openDirections.Add(new UnityEngine.Vector2(1f, 0f));
		}
		if (this.floorVectors.Contains(startTile + new UnityEngine.Vector2(0f, -1f))) {
			openDirections.Add(new UnityEngine.Vector2(0f, -1f));
		}
		if (this.floorVectors.Contains(startTile + new UnityEngine.Vector2(-1f, 0f))) {
			openDirections.Add(new UnityEngine.Vector2(-1f, 0f));
		}
		UnityEngine.Vector2 direction = openDirections[UnityEngine.Random.Range(0, openDirections.Count)];
		UnityEngine.Vector2 endA = startTile;
		bool reachedEndA = false;
		while (!reachedEndA) {
			if (this.floorVectors.Contains(endA + direction)) {
				endA += direction;
			}
			else {
				pinwheel.positionA = endA * this.scale;
				reachedEndA = true;
			}
		}
		UnityEngine.Vector2 endB = startTile;
		bool reachedEndB = false;
		while (!reachedEndB) {
			if (this.floorVectors.Contains(endB - direction)) {
				endB -= direction;
			}
			else {
				pinwheel.positionB = endB * this.scale;
				reachedEndB = true;
			}
		}
		// A vertical track records its column and a horizontal track records its row; a later
		// pinwheel on a used column or row is destroyed.
		if (endA.x == endB.x) {
			if (this.pinwheelXs.Contains((int)endA.x)) {
				UnityEngine.Object.Destroy(pinwheel.gameObject);
			}else{
				this.pinwheelXs.Add((int)endA.x);
            }
        } else if (endA.y == endB.y) {
			if (this.pinwheelYs.Contains((int)endA.y)) {
				UnityEngine.Object.Destroy(pinwheel.gameObject);
			}else{
				this.pinwheelYs.Add((int)endA.y);
			}
        }
    }
	
	/// <summary>
	/// The key is instantiated at the monster's position and handed to it through AddLoot.
	/// </summary>
	public void GiveSmallKeyToMonster(Monster monster) {
		UnityEngine.GameObject smallKey = UnityEngine.Object.Instantiate(this.smallKeyPrefab, monster.gameObject.transform.position, UnityEngine.Quaternion.identity);
		monster.AddLoot(smallKey);
	}
	
	/// <summary>
	/// The neighbour becomes a wall only when it is neither floor nor already a wall. When the base
	/// tile is a passage floor, the new wall is also recorded as a passage wall.
	/// </summary>
	public void AddWallVectorIfNeeded(UnityEngine.Vector2 baseFloorVector, UnityEngine.Vector2 offset) {
		UnityEngine.Vector2 neighbourVector = baseFloorVector + offset;
		if (!this.floorVectors.Contains(neighbourVector) && !this.wallVectors.Contains(neighbourVector)) {
			this.wallVectors.Add(neighbourVector);
			if (this.passageFloorVectors.Contains(baseFloorVector) && !this.passageWallVectors.Contains(neighbourVector)) {
				this.passageWallVectors.Add(neighbourVector);
			}
		}
	}

	/// <summary>
	/// Always true in the acid trap and spike challenges; otherwise true on about a one-in-three
	/// roll.
	/// </summary>
	public bool TrapShouldBeCreated() {
		ChallengeType type = ChallengeManager.Get().currentChallenge.type;
		bool result = false;
		if (type == ChallengeType.AcidTrapChallenge || type == ChallengeType.SpikeChallenge) {
			result = true;
		}
		else {
			result = ((UnityEngine.Random.Range(0f, 1f) <= 0.33f) ? true : false);
		}
		return result;
	}
	
	/// <summary>
	/// blockTrapPrefabs must not be empty, because Range(0, 0) gives 0 and indexing an empty list
	/// throws.
	/// </summary>
	public GameObject GetRandomBlockTrap() {
		return this.blockTrapPrefabs[UnityEngine.Random.Range(0, this.blockTrapPrefabs.Count)];
	}
	
	/// <summary>
	/// True when the vectors share a column or a row, including identical vectors; exact float
	/// equality works here because tile coordinates are whole numbers.
	/// </summary>
	public bool VectorsIntersect(UnityEngine.Vector2 a, UnityEngine.Vector2 b) {
		return a.x == b.x || a.y == b.y;
	}
}
