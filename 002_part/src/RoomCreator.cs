/*
 * Builds one room of a level over consecutive frames. CreateRoom resets per-room state and enables
 * the component; Update then advances step from -1 to 10 and runs one stage per frame, refreshing
 * the loading bar each time. The stages share the lists on the LevelCreator lc: floor tiles,
 * spawnable tiles (floor with no floor directly below), walls, passage tiles and pinwheel rows and
 * columns. Later stages read what earlier ones wrote, so the order of stages matters. Step 3
 * places the room's required objects, some of which carve extra floor such as boss lairs, an
 * elevator shaft or passages; walls, floor tiles, monsters, edge shading, traps and zaeries
 * follow. Step 10 registers the room with lc, updates the room-name and challenge UI, and destroys
 * the component.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/*
 * Data Structures
 * ---------------
 * List<Vector2>                Floors.
 * List<Vector2>                Walls.
 * List<Vector2>                Spawnable Locations.
 * 
 */

public class RoomCreator : MonoBehaviour {
	/// <summary>
	/// Level creator whose shared lists every step reads and rewrites. CreateRoom looks it up only
	/// while it is null, so a value assigned before the first call is kept.
	/// </summary>
	public LevelCreator lc;
	/// <summary>
	/// Hero whose ui reaches the loading bar, punisher, camera and game info. Loops over all heroes
	/// iterate hero.ui.gameInfo.heroes with a loop variable also named hero, which hides this field
	/// inside those loops.
	/// </summary>
	public Hero hero;
	/// <summary>
	/// Current stage of the build. CreateRoom sets it to -1 and every case except 10 adds one, so
	/// the stages -1 to 10 take twelve consecutive frames, and step 10 destroys the component.
	/// </summary>
	public int step;
	public int totalSteps;
	/// <summary>
	/// Starts true in CreateRoom. Attack rooms, the treasure shop, finale, kidnapping boss and
	/// hydra set pieces clear it, and step 9 also clears it when PrefabEnabler does not allow
	/// zaeries.
	/// </summary>
	public bool spawnZaeries;
	public GameObject roomName;
	public GameObject levelContainer;
	/// <summary>
	/// Room depth written into roomToCreate.monstersToSpawn in step 0: rooms built so far plus
	/// rooms cleared in the previous game.
	/// </summary>
	public int newMonstersToSpawn;
	/// <summary>
	/// True when the room prefab is AttackOfTheZaeries. Step 0 then thickens the floor, step 7
	/// spawns no ordinary monsters, and step 9 forces spikes and a swarm of zaeries.
	/// </summary>
	public bool attackOfTheZaeries = false;
	/// <summary>
	/// Tile shared by the required objects in step 3. It carries over from one object to the next,
	/// so a branch that neither removes nor replaces it leaves that tile in the pool for a later
	/// pick.
	/// </summary>
	public Vector2 spawnableVector;
	/// <summary>
	/// Tile the heroes stand on after step 2. When lc.roomToCreate is null, the value from the
	/// previous build is reused.
	/// </summary>
	public Vector2 heroVector;
	public GameObject lockedBlock;
	/// <summary>
	/// Wall rows where step 9 places no side-facing poison trap. The finale and kidnapping-boss
	/// layouts add rows relative to their own origin.
	/// </summary>
	public List<int> poisonlessRows = new List<int>();
	/// <summary>
	/// Wall columns where step 9 places no poison trap under a wall that has floor below it. Spikes
	/// can still appear in these columns.
	/// </summary>
	public List<int> poisonlessCols = new List<int>();
	/// <summary>
	/// Scratch list for attack rooms in step 0: the three tiles above every floor tile, before
	/// duplicates are filtered out.
	/// </summary>
	public List<Vector2> extraFloorVectors = new List<Vector2>();
	/// <summary>
	/// Set by the ElevatorShaft set piece to the bottom of its shaft. While
	/// hasElevatorPassageVector is true, the right-hand passage starts here instead of at the
	/// rightmost floor tile. CreateRoom resets both fields.
	/// </summary>
	public Vector2 elevatorPassageVector = Vector2.zero;
	public bool hasElevatorPassageVector = false;
	public GameObject leaperGibs;
	public GoGetLaxativeFromTownCC goGetLaxativeFromTownCC;
	public Vector3 keyholePosition;
	public Jazza jazza;
	/// <summary>
	/// GameObject fields filled by the kidnapping set pieces. The finale branch declares a local
	/// QuestGiver with the same name, so this field stays null there.
	/// </summary>
	public GameObject ladyT;
	public GameObject mrBigguns;
	public GameObject humanCage;
	public GameObject requiredObject;
	public Kidnapping kidnapping;
	public int shaftRow;
	public Elevator elevator;
	public ElevatorDoor elevatorDoor;
	public int col;
	public int row;
	public GameObject jazzaLairBackground;
	public GameObject jazzaLairLights;
	public TreasureChest treasureChest;
	public Vector2 topMostFloorVector;
	public OldMan1 oldMan;
	public GameObject keySparks;
	public GameObject soul;
	public SoulDoorSoul soulDoorSoul;
	public Vector2 vPos;
	public CameraPositioner vialsCameraPositioner;
	public int lwX;
	public int lwY;
	public LevelUpVial vial;
	public IxreNex wizard;
	public GameObject ps3Buttons;
	public GameObject ps3Controller;
	public ControllerButtons ps3ButtonsController;
	public ControllerSetup controllerSetup;
	public GameObject xboxButtons;
	public GameObject xboxGamepad;
	public ControllerButtons xboxButtonsController;
	public CatLady catLady;
	public PixelKittenBasket basket;
	public GameObject flag;
	public GameObject smallKey;
	public GameObject npc;
	public Door doorComponent;
	public int x;
	public PassageFadeToBlack pftb;
	public LevelCreatorPassage requiredPassage;
	public LevelCreatorRoom previousRoom;
	public LevelCreatorPassageSide previousSideRequired;
	public LevelCreatorPassage previousRoomPassage;
	public Waypoint waypoint;
	public WaypointManager waypointManager;
	public Pinwheel pinwheel;
	public Vector2 wallVector;
	public GameObject wall;
	public GameObject floorTile;
	public int totalMonsters;
	/// <summary>
	/// Reset before step 7's spawn loop so the room's small key goes to exactly one spawned
	/// monster.
	/// </summary>
	public bool smallKeyHasBeenGivenToAMonster = false;
	/// <summary>
	/// Target count for step 7's spawn loop.
	/// </summary>
	public int monstersToSpawn;
	public GameObject monster;
	/// <summary>
	/// Raised when step 3 places a jailed merchant. Step 7 clears it after handing a key to a
	/// spawned monster, and CreateRoom resets it for every room.
	/// </summary>
	public bool needToCreateKeyForJailedMerchant;

	/// <summary>
	/// Starts building lc.roomToCreate. It resolves hero and lc on first use, disables the camera
	/// container, resets the per-room flags and lists, then enables this component so that Update
	/// begins at step -1. Step 10 destroys the component, so this instance builds only one room.
	/// </summary>
	public void CreateRoom() {
		// The lookup runs only while lc is null. A caller that assigns lc itself must also assign
		// hero, because the lines below use hero.ui unconditionally. hero.levelCreator is
		// preferred over the global LevelCreator lookup.
		if (lc == null) {
			hero = Hero.GetHero();
			lc = hero.levelCreator != null ? hero.levelCreator : LevelCreator.GetLevelCreator();
			roomName = hero.ui.roomName;
		}
		// The camera container stays off until step 10 re-enables it, after the heroes have been
		// placed.
		hero.ui.cameraContainer.enabled = false;
		spawnZaeries = true;
		poisonlessRows.Clear();
		poisonlessCols.Clear();
		newMonstersToSpawn = 0;
		attackOfTheZaeries = false;
		needToCreateKeyForJailedMerchant = false;
		jazza = null;
		ladyT = null;
		mrBigguns = null;
		elevatorPassageVector = Vector2.zero;
		hasElevatorPassageVector = false;
		// Starting at -1 spends one frame, with only the loading bar refreshed, before step 0
		// clears the previous room's lists.
		step = -1;
		totalSteps = 10;
		// Equivalent to enabling this component; Unity calls Update only while the component is
		// enabled.
		GetComponent<RoomCreator>().enabled = true;
	}

	/// <summary>
	/// Registers a waypoint placed in this room. It parents the waypoint to the room, records the
	/// first waypoint the manager has seen as waypointA together with lc.roomToCreate, stores
	/// spawnVector as the tile heroes appear on when arriving through it, marks the room as having
	/// a waypoint, and sets lc.chanceToSpawnWaypoint to 0.33.
	/// </summary>
	public void InitWaypoint(Waypoint waypoint, Vector2 spawnVector) {
		waypoint.transform.parent = lc.currentLevelContainer.transform;
		// This removes the current spawnableVector field, not the spawnVector argument. The two
		// are equal only for the Waypoint tag; the vials area passes a tile above the topmost
		// floor while the field still holds that object's random pick.
		lc.spawnableVectors.Remove(spawnableVector);
		waypointManager = hero.ui.GetComponent<WaypointManager>();
		// Only the first waypoint fills the A slot; later calls leave waypointA and roomA
		// unchanged.
		if (waypointManager.waypointA == null) {
			waypointManager.waypointA = waypoint;
			waypointManager.roomA = lc.roomToCreate;
		}
		waypoint.heroSpawnVector = spawnVector;
		lc.currentLevelContainer.GetComponent<LevelCreatorRoom>().hasAWaypoint = true;
		lc.chanceToSpawnWaypoint = 0.33f;
	}

	/// <summary>
	/// Runs one stage per frame, chosen by step. The locals declared first are new on every frame,
	/// so rows and newChallengeKeeper carry values only within the single frame that runs step 3.
	/// </summary>
	void Update () {
		List<int> rows = new List<int>();
		ChallengeKeeper newChallengeKeeper = null;
		Vector2 spawnVector = Vector2.zero;
		Spikes spikes = null;
		// The loading bar is refreshed on every frame of the build, before the stage runs.
		hero.ui.loadingBar.SetBarSize();
		switch (step) {
		case -1:
			step += 1;
			break;
		case 0:
			// Step 0 resets lc's per-room state, hides the previous room and loads the new room's
			// floor plan.
			lc.state = LevelCreatorState.CreatingLevel;
			lc.vectorsWithHiddenSprites.Clear();
			// The previous room's container is only deactivated here. lc.EmptyAnOldRoomIfNeeded is
			// called later, at step 10.
			if (lc.currentLevelContainer != null) {
				lc.currentLevelContainer.SetActive (false);
			}
			// Floor and wall lists get new instances while the other lists are cleared in place,
			// so any reference still held to the old floor or wall list keeps the previous room's
			// tiles.
			lc.floorVectors = new List<Vector2>();
			lc.wallVectors = new List<Vector2>();
			lc.spawnableVectors.Clear();
			lc.pinwheelXs.Clear();
			lc.pinwheelYs.Clear();
			lc.passageFloorVectors.Clear();
			lc.passageWallVectors.Clear();
			// When roomToCreate is null, the levelContainer field is used as it stands and no
			// floor vectors are loaded from a room.
			if (lc.roomToCreate != null) {
				levelContainer = lc.roomToCreate.gameObject;
				lc.roomToCreate.transform.parent = transform;
			}
			lc.currentLevelContainer = levelContainer;
			// The container must carry a LevelCreatorRoom component; its prefab value decides
			// whether this is an attack room.
			attackOfTheZaeries = lc.currentLevelContainer.GetComponent<LevelCreatorRoom> ().prefab == LevelCreatorRoomPrefab.AttackOfTheZaeries;
			// Every tile coordinate is multiplied by this scale to give a world position, so a
			// tile spans 3 units and an offset of 1.5 units is half a tile.
			lc.scale = 3f;
			if (lc.roomToCreate != null) {
				// A room asking for any monsters (x above 0) has its count replaced by the room
				// depth, unless the dev console sets a positive override. For example, 4 rooms
				// built and 1 cleared in the previous game gives (5, 5).
				if (lc.roomToCreate.monstersToSpawn.x > 0) {
					newMonstersToSpawn = lc.roomsCreated.Count + lc.roomsClearedInPreviousGame;
					if (hero.ui.devConsole.monstersToSpawn > 0) {
						lc.roomToCreate.monstersToSpawn = new Vector2(hero.ui.devConsole.monstersToSpawn, hero.ui.devConsole.monstersToSpawn);
					} else {
						lc.roomToCreate.monstersToSpawn = new Vector2(newMonstersToSpawn, newMonstersToSpawn);
					}
				}
				// The room builds its own floor list, which is copied into lc.floorVectors; set
				// pieces later add to lc's copy, not to the room's list.
				lc.roomToCreate.CreateFloorVectors();
				foreach(Vector2 v in lc.roomToCreate.floorVectors) {
					lc.floorVectors.Add(v);
				}
				lc.UpdateRoomNameGUI();
			}


			// roomsCreated gains an entry only at step 10, so a count of 1 means exactly one room
			// was finished before this one.
			if (lc.roomsCreated.Count == 1) {
				hero.ui.punisher.UpdateConversation();
			}

			// In attack rooms, every floor tile is extended three tiles upward. Then up to ten
			// random tiles are removed, each only when all the neighbour offsets tested below are
			// also floor, so holes appear only where floor surrounds them.
			if (attackOfTheZaeries) {
				spawnZaeries = false;
				extraFloorVectors.Clear();
				foreach (Vector2 floorVector in lc.floorVectors) {
					extraFloorVectors.Add(floorVector + new Vector2(0f, 1f));
					extraFloorVectors.Add(floorVector + new Vector2(0f, 2f));
					extraFloorVectors.Add(floorVector + new Vector2(0f, 3f));
				}
				foreach (Vector2 v in extraFloorVectors) {
					// Contains keeps out the duplicates that stacked tiles produce; for example,
					// floor at (2,0) and (2,1) both propose (2,2).
					if (!lc.floorVectors.Contains(v)) {
						lc.floorVectors.Add(v);
					}
				}
				// Ten attempts are made. A removed tile leaves the list and cannot be picked
				// again, so at most ten tiles are removed.
				for (int i = 0; i < 10; i++) {
					spawnVector = lc.floorVectors[Random.Range(0, lc.floorVectors.Count)];
					bool blFloorExists = lc.floorVectors.Contains(spawnVector + new Vector2(-1f, 1f));
					bool bFloorExists = lc.floorVectors.Contains(spawnVector + new Vector2(0f, 1f));
					bool brFloorExists = lc.floorVectors.Contains(spawnVector + new Vector2(1f, 1f));
					bool lFloorExists = lc.floorVectors.Contains(spawnVector + new Vector2(-1f, 0f));
					bool rFloorExists = lc.floorVectors.Contains(spawnVector + new Vector2(1f, 0f));
					bool tlFloorExists = lc.floorVectors.Contains(spawnVector + new Vector2(-1f, -1f));
					bool tFloorExists = lc.floorVectors.Contains(spawnVector + new Vector2(0f, -1f));
					bool trFloorExists = lc.floorVectors.Contains(spawnVector + new Vector2(0f, 1f));
					if (blFloorExists) {
						if (bFloorExists) {
							if (brFloorExists) {
								if (lFloorExists) {
									if (rFloorExists) {
										if (tlFloorExists) {
											if (tFloorExists) {
												if (trFloorExists) {
													lc.floorVectors.Remove(spawnVector);
												}	
											}
										}
									}
								}
							}
						}
					}
				}
			}

			step += 1;
			break;
		case 1:
			// Step 1 fills lc.spawnableVectors, the pool that steps 2, 3 and 7 draw from; y grows
			// upward. For example, a column (4,0),(4,1),(4,2) yields only (4,0). Floor added by
			// set pieces in step 3 never passes through this test and becomes spawnable only when
			// added explicitly, as the vials area does.
			foreach (Vector2 floorVector in lc.floorVectors) {
				// If there is not a floor vector below the current floor vector, then
				// we know we can spawn stuff on it.
				if (!lc.floorVectors.Contains(floorVector + new Vector2(0f, -1f))) {
					lc.spawnableVectors.Add(floorVector);
				}
			}
			step += 1;
			break;
		case 2:
			if (lc.roomToCreate != null) {
				// Heroes start on the tile lc.GetLeftMostSpawnableVector returns. After
				// PlaceHeroesOnHeroVector scales it and subtracts 0.25, tile (3,1) becomes world
				// position (9, 2.75).
				heroVector = lc.GetLeftMostSpawnableVector();
			}
			PlaceHeroesOnHeroVector();
			// Removed from the pool so that no required object or monster is placed on the heroes'
			// tile.
			lc.spawnableVectors.Remove(heroVector);
			// Cleared so that only a Passage required object in step 3 can set it again; step 10
			// calls lc.PositionHeroOnPassage when it is set.
			lc.passageHeroIsEntering = null;
			step += 1;
			break;
		case 3:
			// Step 3 places the room's required objects in list order, switching on each prefab's
			// tag. Set pieces that change lc.floorVectors here shape the walls, tiles, monsters
			// and traps built in steps 4 to 9.
			if (lc.roomToCreate != null) {
				if (lc.roomToCreate.requiredObjects.Count > 0) {
					foreach(GameObject requiredObject in lc.roomToCreate.requiredObjects) {
						
						// An empty spawnable list only logs a warning here; the random pick below
						// is then skipped and the previous tile is kept.
						if(lc.spawnableVectors.Count == 0) {
							Debug.LogWarning("Can't spawn " + requiredObject.name);
						}

						// Every required object draws a random spawnable tile first, when any
						// remain. Several set pieces below overwrite it with the rightmost
						// spawnable tile or ignore it.
						if (lc.spawnableVectors.Count > 0) {
							spawnableVector = lc.spawnableVectors[Random.Range(0, lc.spawnableVectors.Count)];
						}
						// Tags not listed below fall to the default case, which treats the prefab
						// as a monster when it has a Monster component.
						switch (requiredObject.tag) {
						case "Shrine":
							// The shrine sits on the random tile, lowered half a tile: tile (2,4)
							// gives world position (6, 10.5).
							Shrine s = Instantiate (requiredObject, spawnableVector * lc.scale - new Vector2 (0f, 1.5f), Quaternion.identity).GetComponent<Shrine> ();
							s.transform.parent = lc.currentLevelContainer.transform;
							lc.spawnableVectors.Remove(spawnableVector);
							s.InitWithRandomStone ();
							break;
						case "LevelUpStatue":
							bool spawnLevelUpStatue = false;
							// A statue appears only if some hero has any soul group or holds at
							// least half of its maxSouls; for example, 5 souls out of 10
							// qualifies. Inside this loop, hero names the loop variable, not the
							// field.
							foreach (Hero hero in hero.ui.gameInfo.heroes) {
								if (hero.soulGroups.Count > 0 || hero.souls >= hero.maxSouls * 0.5f) {
									spawnLevelUpStatue = true;
									break;
								}
							}
							if (spawnLevelUpStatue) {
								LevelUpStatue luc = Instantiate (requiredObject, spawnableVector * lc.scale - new Vector2 (0f, 1.5f), Quaternion.identity).GetComponent<LevelUpStatue> ();
								luc.transform.parent = lc.currentLevelContainer.transform;
								lc.spawnableVectors.Remove(spawnableVector);
							}
							break;
						case "MerchantJailPlaceholder":
							// The jailed merchant needs at least two rooms built or cleared before
							// this one, 100 or more coins on the field hero, and no final
							// punishment that forbids merchants.
							if (lc.roomsCreated.Count + lc.roomsClearedInPreviousGame >= 2) {
								if (hero.coins >= 100) {
									if (!hero.ui.punisher.finalPunishments.NoMerchants()) {
										List<Vector2> jailSpawnVectors = new List<Vector2>();
										List<Vector2> jailCheckVectors = new List<Vector2>();
										List<Vector2> fitJailSpawnVectors = new List<Vector2>();
										// Candidates are floor tiles whose right-hand neighbour is
										// not floor, that is, the right ends of floor runs.
										foreach (Vector2 v in lc.floorVectors) {
											if (!lc.floorVectors.Contains(v + new Vector2(1f, 0f))) {
												jailSpawnVectors.Add(v);
											}
										}
										// A candidate is fit when the seven tiles making up the
										// cell and its surround to the right are all empty, its
										// row is not a right-passage row already recorded in rows,
										// and no passage floor lies within three rows. Both tests
										// see only passages handled earlier in this loop, so the
										// order of required objects matters.
										foreach (Vector2 jailSpawnVector in jailSpawnVectors) {
											jailCheckVectors.Clear();
											jailCheckVectors.Add(jailSpawnVector + new Vector2(1f, 0f));
											jailCheckVectors.Add(jailSpawnVector + new Vector2(1f, 1f));
											jailCheckVectors.Add(jailSpawnVector + new Vector2(1f, -1f));
											jailCheckVectors.Add(jailSpawnVector + new Vector2(2f, 0f));
											jailCheckVectors.Add(jailSpawnVector + new Vector2(2f, 1f));
											jailCheckVectors.Add(jailSpawnVector + new Vector2(2f, -1f));
											jailCheckVectors.Add(jailSpawnVector + new Vector2(3f, 0f));

											bool checkIsClear = true;
											foreach (Vector2 checkVector in jailCheckVectors) {
												if (lc.floorVectors.Contains(checkVector)) {
													checkIsClear = false;
													break;
												}
											}

											if (checkIsClear && !rows.Contains((int) jailSpawnVector.y)) {
												foreach (Vector2 passageFloorVector in lc.passageFloorVectors) {
													// For example, a candidate at y = 4 is rejected by
													// any passage floor tile with y from 1 to 7.
													if (passageFloorVector.y <= jailSpawnVector.y + 3 && passageFloorVector.y >= jailSpawnVector.y - 3) {
														checkIsClear = false;
														break;
													}
												}
												if (checkIsClear) {
													fitJailSpawnVectors.Add(jailSpawnVector);
												}
											}
										}
										// Jail spawn vectors are fitness tested.
										if (fitJailSpawnVectors.Count > 0) {
											// Carves a two-tile cell to the right of the chosen
											// tile. For example, (10,4) adds floor at (11,4) and
											// (12,4), a locked block at world (33,12) and the
											// mirrored merchant at (36,12).
											Vector2 monsterJailRow = 
												fitJailSpawnVectors[Random.Range(0, fitJailSpawnVectors.Count)];

											lc.floorVectors.Add(monsterJailRow + new Vector2(1f, 0f));
											lc.floorVectors.Add(monsterJailRow + new Vector2(2f, 0f));

											// Marking the cell as passage floor makes step 9 skip
											// side poison traps on its row. Listing its five
											// surrounding tiles in passageWallVectors keeps step 9
											// from placing any trap on those walls.
											lc.passageFloorVectors.Add(monsterJailRow + new Vector2(1f, 0f));
											lc.passageFloorVectors.Add(monsterJailRow + new Vector2(2f, 0f));

											lc.passageWallVectors.Add(monsterJailRow + new Vector2(1f, 1f));
											lc.passageWallVectors.Add(monsterJailRow + new Vector2(1f, -1f));
											lc.passageWallVectors.Add(monsterJailRow + new Vector2(2f, 1f));
											lc.passageWallVectors.Add(monsterJailRow + new Vector2(2f, -1f));
											lc.passageWallVectors.Add(monsterJailRow + new Vector2(3f, 0f));

											lockedBlock = Instantiate (
												lc.lockedBlockPrefab, 
												(monsterJailRow + new Vector2(1f, 0f)) * lc.scale, 
												Quaternion.identity
											);
											lockedBlock.name = "JailedMerchantDoor";
											lockedBlock.transform.parent = lc.currentLevelContainer.transform;

											GameObject wm = 
												(GameObject)Instantiate (
													lc.prefabMaster.wanderingMerchant,
													(monsterJailRow + new Vector2(2f, 0f)) * lc.scale,
													Quaternion.identity
											);
											Vector3 wmLocalScale = wm.transform.localScale;
											wmLocalScale.x = wmLocalScale.x * -1;
											wm.transform.localScale = wmLocalScale;
											wm.transform.parent = lc.currentLevelContainer.transform;
											wm.GetComponent<Merchant>().InitWithType (MerchantType.Jail, hero);

											needToCreateKeyForJailedMerchant = true;

											lc.pinwheelYs.Add((int) monsterJailRow.y);
										}
									}
								}
							}
							break;
						// The treasure shop instantiates nothing in this branch. It only moves
						// spawnableVector to the rightmost spawnable tile, which stays in the
						// pool, and turns zaeries off.
						case "TreasureShopPlaceholder":
							spawnableVector = lc.GetRightMostSpawnableVector();
							spawnZaeries = false;
							break;
						// Finale: from the rightmost spawnable tile S, a three-tile corridor leads
						// to a 7-by-10 block at x+4..x+10, y+0..y+9 (70 tiles). The nine removals
						// below cut gaps into the block, and each of the six monster spawn points
						// sits one row above a removed tile, for example (5,6) above (5,5).
						case "FinaleRoom":
							{
								spawnableVector = lc.GetRightMostSpawnableVector();
								spawnZaeries = false;

								lc.floorVectors.Add(spawnableVector + new Vector2(1f, 0f));
								lc.floorVectors.Add(spawnableVector + new Vector2(2f, 0f));
								lc.floorVectors.Add(spawnableVector + new Vector2(3f, 0f));

								int mx = 0;
								int my = 0;

								for (mx = 4; mx <= 10; mx++) {
									for (my = 0; my <= 9; my++) {
										lc.floorVectors.Add(spawnableVector + new Vector2(mx, my));	
									}
								}

								lc.floorVectors.Remove(spawnableVector + new Vector2(6f, 7f));
								lc.floorVectors.Remove(spawnableVector + new Vector2(7f, 7f));
								lc.floorVectors.Remove(spawnableVector + new Vector2(8f, 7f));

								lc.floorVectors.Remove(spawnableVector + new Vector2(5f, 5f));
								lc.floorVectors.Remove(spawnableVector + new Vector2(9f, 5f));

								lc.floorVectors.Remove(spawnableVector + new Vector2(5f, 3f));
								lc.floorVectors.Remove(spawnableVector + new Vector2(9f, 3f));

								lc.floorVectors.Remove(spawnableVector + new Vector2(5f, 1f));
								lc.floorVectors.Remove(spawnableVector + new Vector2(9f, 1f));

								FinaleManager fm = Instantiate(lc.prefabMaster.finaleManager).GetComponent<FinaleManager>();
								fm.transform.parent = lc.currentLevelContainer.transform;
								fm.hero = hero;
								fm.monsterSpawnPoints.Add (spawnableVector + new Vector2(5f, 6f));
								fm.monsterSpawnPoints.Add (spawnableVector + new Vector2(9f, 6f));
								fm.monsterSpawnPoints.Add (spawnableVector + new Vector2(5f, 4f));
								fm.monsterSpawnPoints.Add (spawnableVector + new Vector2(9f, 4f));
								fm.monsterSpawnPoints.Add (spawnableVector + new Vector2(5f, 2f));
								fm.monsterSpawnPoints.Add (spawnableVector + new Vector2(9f, 2f));

								// The locked block sits on the corridor's last tile, S+(3,0), next
								// to the block.
								GameObject lockedBlock = Instantiate(lc.prefabMaster.lockedBlock, (spawnableVector + new Vector2(3f, 0f)) * lc.scale, Quaternion.identity);
								lockedBlock.transform.parent = lc.currentLevelContainer.transform;

								// Row y+10 is just above the block's top row. The columns are the
								// corridor end (x+3) and the gap columns x+6 to x+8, so no poison
								// trap is placed under walls in those columns and no side poison
								// trap on that row.
								poisonlessRows.Add((int)spawnableVector.y + 10);
								poisonlessCols.Add((int)spawnableVector.x + 3);
								poisonlessCols.Add((int)spawnableVector.x + 3 + 3);
								poisonlessCols.Add((int)spawnableVector.x + 3 + 4);
								poisonlessCols.Add((int)spawnableVector.x + 3 + 5);

								// Columns and rows recorded in lc's pinwheel lists, which step 0
								// clears for every room.
								lc.pinwheelXs.Add((int)spawnableVector.x);
								lc.pinwheelXs.Add((int)spawnableVector.x + 1);
								lc.pinwheelXs.Add((int)spawnableVector.x + 2);
								lc.pinwheelXs.Add((int)spawnableVector.x + 3);
								lc.pinwheelXs.Add((int)spawnableVector.x + 3 + 3);
								lc.pinwheelXs.Add((int)spawnableVector.x + 3 + 4);
								lc.pinwheelXs.Add((int)spawnableVector.x + 3 + 5);

								lc.pinwheelYs.Add((int)spawnableVector.y);
								lc.pinwheelYs.Add((int)spawnableVector.y + 10);

								FinaleCC finaleCC = Instantiate(lc.prefabMaster.finaleCutsceneController).GetComponent<FinaleCC>();
								finaleCC.transform.parent = lc.currentLevelContainer.transform;

								// This local QuestGiver hides the GameObject field of the same
								// name, so the field stays null for the finale.
								QuestGiver ladyT = 
									Instantiate(
										lc.prefabMaster.questGiver, 
										(spawnableVector + new Vector2(7f, 8f)) * lc.scale, 
										Quaternion.identity
									).GetComponent<QuestGiver>();

								// Conversation and facing are switched off. Scale x is set to -1
								// outright rather than multiplied, which fixes the facing whatever
								// the prefab's sign.
								ladyT.conversation.gameObject.SetActive(false);
								ladyT.transform.parent = lc.currentLevelContainer.transform;
								ladyT.finaleTrigger.SetActive(true);
								ladyT.GetComponent<ObjectAlwaysFacesHero>().enabled = false;
								Vector3 ladyTLocalScale = ladyT.transform.localScale;
								ladyTLocalScale.x = -1;
								ladyT.transform.localScale = ladyTLocalScale;

								ladyT.Init(hero);

								OldMan1 oldMan1 = 
									Instantiate(
										lc.oldMan1Prefab,
										(spawnableVector + new Vector2(6f, 8f)) * lc.scale,
										Quaternion.identity
									).GetComponent<OldMan1>();

								oldMan1.conversation.gameObject.SetActive(false);

								// finaleCC receives the old man and the quest giver, and becomes
								// the controller of the quest giver's finale trigger.
								finaleCC.oldMan = oldMan1;
								oldMan1.transform.parent = lc.currentLevelContainer.transform;
								oldMan1.GetComponent<ObjectAlwaysFacesHero>().enabled = false;
								oldMan1.Init(hero);

								finaleCC.ladyT = ladyT;
								ladyT.finaleTrigger.GetComponent<CutsceneTrigger>().cutsceneController = finaleCC;

								break;
							}
						// Kidnapping boss: from S, floor forms a 7-by-2 ledge at x+1..x+7,
						// y+0..y+1, a 2-by-3 neck at x+4..x+5, y+2..y+4, and a 10-by-7 chamber at
						// x+4..x+13, y+5..y+11. Four tiles of row y+7 are then removed at columns
						// 6, 7, 10 and 11.
						case "KidnappingBossRoom":
							{
								spawnableVector = lc.GetRightMostSpawnableVector();
								spawnZaeries = false;

								int mx = 0;
								int my = 0;

								for (mx = 1; mx <= 7; mx++) {
									for (my = 0; my <= 1; my++) {
										lc.floorVectors.Add(spawnableVector + new Vector2(mx, my));	
									}
								}

								for (mx = 4; mx <= 5; mx++) {
									for (my = 2; my <= 4; my++) {
										lc.floorVectors.Add(spawnableVector + new Vector2(mx, my));	
									}
								}

								for (mx = 4; mx <= 13; mx++) {
									for (my = 5; my <= 11; my++) {
										lc.floorVectors.Add(spawnableVector + new Vector2(mx, my));	
									}
								}

								lc.floorVectors.Remove(spawnableVector + new Vector2(6f, 7f));
								lc.floorVectors.Remove(spawnableVector + new Vector2(7f, 7f));
								lc.floorVectors.Remove(spawnableVector + new Vector2(10f, 7f));
								lc.floorVectors.Remove(spawnableVector + new Vector2(11f, 7f));

								poisonlessRows.Add((int)spawnableVector.y + 8);
								poisonlessCols.Add((int)spawnableVector.x + 6);
								poisonlessCols.Add((int)spawnableVector.x + 7);
								poisonlessCols.Add((int)spawnableVector.x + 10);
								poisonlessCols.Add((int)spawnableVector.x + 11);

								lc.pinwheelXs.Add((int)spawnableVector.x + 6);
								lc.pinwheelXs.Add((int)spawnableVector.x + 7);
								lc.pinwheelXs.Add((int)spawnableVector.x + 8);
								lc.pinwheelXs.Add((int)spawnableVector.x + 9);
								lc.pinwheelXs.Add((int)spawnableVector.x + 10);
								lc.pinwheelXs.Add((int)spawnableVector.x + 11);

								lc.pinwheelYs.Add((int)spawnableVector.y + 8);

								// The cage hangs at tile (8.5, 11.5), at the chamber's top row.
								// Its small extra offset is in world units, applied after scaling.
								humanCage = Instantiate(
									lc.prefabMaster.humanCage, 
									(spawnableVector + new Vector2(8.5f, 11.5f)) * lc.scale - new Vector2(0f, 0.16137f), 
									Quaternion.identity
								);
								humanCage.transform.parent = lc.currentLevelContainer.transform;

								// Fills the mrBigguns field. The character is mirrored, its facing
								// script is off and its conversation collider is disabled.
								mrBigguns = Instantiate(
									lc.prefabMaster.rhinoCat,
									(spawnableVector + new Vector2(10.75f, 8f)) * lc.scale,
									Quaternion.identity
								);
								mrBigguns.transform.parent = lc.currentLevelContainer.transform;
								Vector3 mrBigScale = mrBigguns.transform.localScale;
							mrBigScale.x = mrBigScale.x * -1;
							mrBigguns.transform.localScale = mrBigScale;
								mrBigguns.GetComponent<ObjectAlwaysFacesHero>().enabled = false;
								mrBigguns.GetComponent<RhinoCat>().conversation.GetComponent<CircleCollider2D>().enabled = false;
								mrBigguns.GetComponent<RhinoCat>().Init (hero);

								// The exclamation mark is parented to mrBigguns and linked to its
								// TalkingPoint child. Switching it off and on runs any OnEnable it
								// has after that link is set.
								ExclamationMark em = Instantiate(lc.prefabMaster.exclamationMark).GetComponent<ExclamationMark>();
								em.transform.parent = mrBigguns.transform;
								em.talkingPoint = mrBigguns.transform.Find("TalkingPoint").GetComponent<TalkingPoint>();
								em.gameObject.SetActive(false);
								em.gameObject.SetActive(true);

								// Gibs come from the leaper prefab's Monster.gibs and are
								// activated only when blood is allowed. Their GibContainer is
								// destroyed, which Unity applies at the end of the frame. The five
								// blood splats are created whether or not blood is allowed.
								leaperGibs = 
									Instantiate(
										lc.prefabMaster.leaper.GetComponent<Monster>().gibs, 
										(spawnableVector + new Vector2(10f, 7.8f)) * lc.scale, 
										Quaternion.identity
									);
								leaperGibs.GetComponent<GibContainer>().hero = hero;

								if (SettingsManager.Global.savedSettings.allowBlood) {
									leaperGibs.SetActive(true);	
								}

								Destroy(leaperGibs.GetComponent<GibContainer>());
								leaperGibs.transform.parent = lc.currentLevelContainer.transform;

								hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position);
								hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-2f, 0f), 0f));
								hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-2f, 0f), 0f));
								hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position + new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), 0f));
								hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position + new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), 0f));

								// Fills the ladyT field. The quest giver loses its Rigidbody2D and
								// collider, is placed inside the cage's TheCage child, and is
								// given tile (6.5, 8) as its landing point after escaping.
								ladyT = Instantiate(lc.prefabMaster.questGiver);
								ladyT.GetComponent<QuestGiver>().Init(hero);
								Destroy(ladyT.GetComponent<Rigidbody2D>());
								ladyT.GetComponent<BoxCollider2D>().enabled = false;
								ladyT.GetComponent<ObjectAlwaysFacesHero>().requireLineOfSight = false;

								ladyT.transform.parent = humanCage.transform.Find("TheCage");
								ladyT.transform.localPosition = new Vector3(0f, -0.22f, 0f);
								ladyT.transform.localRotation = Quaternion.identity;

								ladyT.GetComponent<QuestGiver>().conversation.GetComponent<CircleCollider2D>().enabled = false;
								ladyT.GetComponent<QuestGiver>().cageEscapeLandingPosition = (spawnableVector + new Vector2(6.5f, 8f)) * lc.scale;

								// The cutscene controller receives every piece built above, and
								// its trigger is moved to tile (10.5, 7.5).
								goGetLaxativeFromTownCC = 
									(Instantiate(lc.prefabMaster.goGetLaxativeFromTownCC.gameObject) as GameObject).GetComponent<GoGetLaxativeFromTownCC>();
								goGetLaxativeFromTownCC.transform.parent = lc.currentLevelContainer.transform;
								goGetLaxativeFromTownCC.ladyT = ladyT.GetComponent<QuestGiver>();
								goGetLaxativeFromTownCC.mrBigguns = mrBigguns.GetComponent<RhinoCat>();
								goGetLaxativeFromTownCC.humanCage = humanCage;
								goGetLaxativeFromTownCC.leaperGibs = leaperGibs;
								goGetLaxativeFromTownCC.exclamationMark = em;
								goGetLaxativeFromTownCC.trigger.transform.position = (spawnableVector + new Vector2(10.5f, 7.5f)) * lc.scale;

								// One boss-locked chest per hero along row 6, moving left from
								// column 12: three heroes give columns 12, 11 and 10. The 1.5 is
								// subtracted in tiles before scaling, so each chest sits 4.5 units
								// below the centre of row 6.
								if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) {
									TreasureChest tc = null;
									Vector2 tcSpawnPosition = Vector2.zero;
									int xs = 0;
									for (xs = 0; xs < hero.ui.gameInfo.heroes.Count; xs++) {
										tcSpawnPosition = (spawnableVector + new Vector2(12 - xs, 6) - new Vector2(0f, 1.5f)) * lc.scale;
										tc = (Instantiate(lc.prefabMaster.treasureChest, tcSpawnPosition, Quaternion.identity) as GameObject).GetComponent<TreasureChest>();
										tc.transform.parent = lc.currentLevelContainer.transform;
										tc.lockedByBoss = true;
										tc.Init(hero);
									}
								}

								// Only S leaves the pool; tiles added by the set piece were never
								// spawnable.
								lc.spawnableVectors.Remove(spawnableVector);
								break;
							}
						// Adds three floor tiles right of S. The quest giver stands on the second
						// one, turned toward a point ten units to its left, and mrBigguns is 1.5
						// units right of the first. With S = (10,2), they are at world (36,6) and
						// (34.5,6).
						case "KidnappingScene":
							{
								spawnableVector = lc.GetRightMostSpawnableVector();

								lc.floorVectors.Add(spawnableVector + new Vector2(1f, 0f));
								lc.floorVectors.Add(spawnableVector + new Vector2(2f, 0f));
								lc.floorVectors.Add(spawnableVector + new Vector2(3f, 0f));

								ladyT = Instantiate(
									lc.prefabMaster.questGiver, 
									(spawnableVector + new Vector2(2f, 0f)) * lc.scale, 
									Quaternion.identity
								);
								ladyT.transform.parent = lc.currentLevelContainer.transform;

								ObjectIsFlipping ladyTIsFlipping = ladyT.GetComponent<ObjectIsFlipping>();
								Vector3 ladyTPosition = ladyT.transform.position;
								ladyTIsFlipping.FlipTowardsX(ladyTPosition.x - 10);

								ladyT.GetComponent<QuestGiver>().Init(hero);

								mrBigguns = Instantiate(
									lc.prefabMaster.rhinoCat, 
									(spawnableVector + new Vector2(1f, 0f)) * lc.scale + new Vector2(1.5f, 0f), 
									Quaternion.identity
								);
								mrBigguns.transform.parent = lc.currentLevelContainer.transform;
								mrBigguns.GetComponent<RhinoCat>().Init(hero);

								kidnapping = Instantiate(lc.prefabMaster.kidnappingCutsceneController).GetComponent<Kidnapping>();
								kidnapping.transform.parent = lc.currentLevelContainer.transform;
								// The trigger is parented to the quest giver at its origin, so it
								// moves with her.
								kidnapping.trigger.transform.parent = ladyT.transform;
								kidnapping.trigger.transform.localPosition = Vector3.zero;
								kidnapping.ladyT = ladyT.GetComponent<NPC>();
								kidnapping.mrBigguns = mrBigguns.GetComponent<RhinoCat>();

								// Both characters are flagged not to be shown by homeTownManager.
								hero.ui.homeTownManager.showLadyT = false;
								hero.ui.homeTownManager.showMrBigguns = false;
								lc.spawnableVectors.Remove(spawnableVector);
								break;
							}

						// Elevator shaft: from S, adds a three-tile ledge at row y+1 over
						// x+2..x+4, a tile at (1,0), and a three-wide shaft over x+2..x+4 from row
						// y down to y-19, twenty rows. The elevator starts at (3,-1) with an open
						// top door; a closed bottom door sits at (5,-18).
						case "ElevatorShaft":
							{
								spawnableVector = lc.GetRightMostSpawnableVector();

								lc.floorVectors.Add(spawnableVector + new Vector2(2f, 1f));
								lc.floorVectors.Add(spawnableVector + new Vector2(3f, 1f));
								lc.floorVectors.Add(spawnableVector + new Vector2(4f, 1f));

								lc.floorVectors.Add(spawnableVector + new Vector2(1f, 0f));

								shaftRow = 0;
								while (shaftRow > -20) {
									lc.floorVectors.Add(spawnableVector + new Vector2(2f, shaftRow));
									lc.floorVectors.Add(spawnableVector + new Vector2(3f, shaftRow));
									lc.floorVectors.Add(spawnableVector + new Vector2(4f, shaftRow));
									shaftRow -= 1;
								}

								elevator = Instantiate(
									lc.prefabMaster.elevator,
									(spawnableVector + new Vector2(3f, -1f)) * lc.scale + new Vector2(0f, 1f),
									Quaternion.identity
								).GetComponent<Elevator>();
								elevator.transform.parent = lc.currentLevelContainer.transform;

								elevatorDoor = Instantiate(
									lc.prefabMaster.elevatorDoor,
									(spawnableVector + new Vector2(1f, 0f)) * lc.scale + new Vector2(1.222f, 0f),
									Quaternion.identity
								).GetComponent<ElevatorDoor>();
								Vector3 elevatorDoorLocalEulerAngles = elevatorDoor.transform.localEulerAngles;
								elevatorDoorLocalEulerAngles.z = 270f;
								elevatorDoor.transform.localEulerAngles = elevatorDoorLocalEulerAngles;
								elevatorDoor.transform.parent = lc.currentLevelContainer.transform;
								elevatorDoor.InitOpen();

								elevator.topDoor = elevatorDoor;

								elevatorDoor = Instantiate(
									lc.prefabMaster.elevatorDoor,
									(spawnableVector + new Vector2(5f, -18f)) * lc.scale + new Vector2(-1.222f, 0f),
									Quaternion.identity
								).GetComponent<ElevatorDoor>();
								Vector3 elevatorDoorLocalEulerAngles2 = elevatorDoor.transform.localEulerAngles;
								elevatorDoorLocalEulerAngles2.z = 270f;
								elevatorDoor.transform.localEulerAngles = elevatorDoorLocalEulerAngles2;
								elevatorDoor.transform.parent = lc.currentLevelContainer.transform;
								elevatorDoor.InitClosed();

								elevator.bottomDoor = elevatorDoor;

								// The bottom of the shaft becomes the right passage's start. This
								// takes effect only if the Passage object comes later in
								// requiredObjects, because the passage reads it when it is
								// processed.
								elevatorPassageVector = spawnableVector + new Vector2(5f, -18f);
								lc.floorVectors.Add(elevatorPassageVector);
								hasElevatorPassageVector = true;

								lc.spawnableVectors.Remove(spawnableVector);
								break;
							}
					
						// jazza is spawned at the random pick plus (5,0) before spawnableVector
						// moves to the rightmost tile; that spot is replaced at the end by a
						// random waypoint. Max health is the stat times the hero count, for
						// example 200 × 2 = 400.
						case "JazzaLair":
							{
								jazza =
									Instantiate(
										lc.prefabMaster.jazza,
										(spawnableVector + new Vector2(5f, 0f)) * lc.scale,
										Quaternion.identity
									).GetComponent<Jazza>();
								jazza.hero = hero;
								jazza.transform.parent = lc.currentLevelContainer.transform;
								jazza.baseDamage = lc.jazzaStats.damage;
								jazza.maxHealth = lc.jazzaStats.health * hero.ui.gameInfo.heroes.Count;
								jazza.health = jazza.maxHealth;

								// Lair shape relative to S: row 5 at x 4..7, rows 3..4 at x 2..9,
								// rows -1..2 at x 1..10, rows -3..-2 at x 2..9, and row -4 at x
								// 4..7. Waypoints cover the inner columns of each band, plus
								// columns 3 and 8 on rows 3 and -2.
								spawnableVector = lc.GetRightMostSpawnableVector();

								// Vertical East-West Passage
								for (col = 4; col < 8; col++) {
									lc.floorVectors.Add(spawnableVector + new Vector2(col, 5f));
								}

								for (col = 2; col < 10; col++) {
									for (row = 3; row < 5; row++) {
										lc.floorVectors.Add(spawnableVector + new Vector2(col, row));

										if (col >= 4 && col <= 7) {
											jazza.CreateWaypointAtPosition((spawnableVector + new Vector2(col, row)) * lc.scale);
											if (row == 3 && col == 4) {
												jazza.CreateWaypointAtPosition((spawnableVector + new Vector2(col - 1, row)) * lc.scale);
											} else if (row == 3 && col == 7) {
												jazza.CreateWaypointAtPosition((spawnableVector + new Vector2(col + 1, row)) * lc.scale);
											}
										}
									}
								}

								for (col = 1; col < 11; col++) {
									for (row = -1; row < 3; row++) {
										lc.floorVectors.Add(spawnableVector + new Vector2(col, row));

										if (col >= 2 && col <= 9) {
											jazza.CreateWaypointAtPosition((spawnableVector + new Vector2(col, row)) * lc.scale);
										}
									}
								}

								for (col = 2; col < 10; col++) {
									for (row = -2; row > -4; row--) {
										lc.floorVectors.Add(spawnableVector + new Vector2(col, row));

										if (col >= 4 && col <= 7) {
											jazza.CreateWaypointAtPosition((spawnableVector + new Vector2(col, row)) * lc.scale);
											if (row == -2 && col == 4) {
												jazza.CreateWaypointAtPosition((spawnableVector + new Vector2(col - 1, row)) * lc.scale);
											} else if (row == -2 && col == 7) {
												jazza.CreateWaypointAtPosition((spawnableVector + new Vector2(col + 1, row)) * lc.scale);
											}
										}
									}
								}

								for (col = 4; col < 8; col++) {
									lc.floorVectors.Add(spawnableVector + new Vector2(col, -4f));
								}

								TreasureChest tc;
								Vector2 tcSpawnPosition;
								int xs;

								// Chests are centred on column 5.5 of row -3, lowered 1.5 tiles
								// before scaling. One hero gives 5.5; two give 5 and 6; three give
								// 4.5, 5.5 and 6.5; four give 4 to 7. Any other hero count places
								// none. Each chest is also added to jazza.treasureChests.
								if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) {
									switch (hero.ui.gameInfo.heroes.Count) {
									case 1:
									{
										tcSpawnPosition = (spawnableVector + new Vector2(5.5f, -3f) - new Vector2(0f, 1.5f)) * lc.scale;
										tc = (Instantiate(lc.prefabMaster.treasureChest, tcSpawnPosition, Quaternion.identity) as GameObject).GetComponent<TreasureChest>();
										tc.transform.parent = lc.currentLevelContainer.transform;
										tc.lockedByBoss = true;
										jazza.treasureChests.Add(tc);
										tc.Init(hero);
										break;
									}
									case 2:
									{
										for (xs = 0; xs < 2; xs++) {
											tcSpawnPosition = (spawnableVector + new Vector2(5 + xs, -3f) - new Vector2(0f, 1.5f)) * lc.scale;
											tc = (Instantiate(lc.prefabMaster.treasureChest, tcSpawnPosition, Quaternion.identity) as GameObject).GetComponent<TreasureChest>();
											tc.transform.parent = lc.currentLevelContainer.transform;
											tc.lockedByBoss = true;
											jazza.treasureChests.Add(tc);
											tc.Init(hero);
										}
										break;
									}
									case 3:
									{
										for (xs = 0; xs < 3; xs++) {
											tcSpawnPosition = (spawnableVector + new Vector2(4.5f + xs, -3f) - new Vector2(0f, 1.5f)) * lc.scale;
											tc = (Instantiate(lc.prefabMaster.treasureChest, tcSpawnPosition, Quaternion.identity) as GameObject).GetComponent<TreasureChest>();
											tc.transform.parent = lc.currentLevelContainer.transform;
											tc.lockedByBoss = true;
											jazza.treasureChests.Add(tc);
											tc.Init(hero);
										}
										break;
									}
									case 4:
									{
										for (xs = 0; xs < 4; xs++) {
											tcSpawnPosition = (spawnableVector + new Vector2(4 + xs, -3f) - new Vector2(0f, 1.5f)) * lc.scale;
											tc = (Instantiate(lc.prefabMaster.treasureChest, tcSpawnPosition, Quaternion.identity) as GameObject).GetComponent<TreasureChest>();
											tc.transform.parent = lc.currentLevelContainer.transform;
											tc.lockedByBoss = true;
											jazza.treasureChests.Add(tc);
											tc.Init(hero);
										}
										break;
									}
									}
								}

								// The background is turned to a random z angle from 0 to 360; the
								// lights share its position.
								jazzaLairBackground =
									Instantiate(
										lc.prefabMaster.jazzaLairBackground,
										(spawnableVector + new Vector2(5.5f, 0.5f)) * lc.scale,
										Quaternion.identity
									);
								Vector3 bgLocalEulerAngles = jazzaLairBackground.transform.localEulerAngles;
								bgLocalEulerAngles.z = Random.Range(0f, 360f);
								jazzaLairBackground.transform.localEulerAngles = 
									bgLocalEulerAngles;

								jazzaLairBackground.transform.parent = lc.currentLevelContainer.transform;

								jazzaLairLights =
									Instantiate(
										lc.prefabMaster.jazzaLairLights,
										(spawnableVector + new Vector2(5.5f, 0.5f)) * lc.scale,
										Quaternion.identity
									);
								jazzaLairLights.transform.parent = lc.currentLevelContainer.transform;

								// Jazza is moved onto a random waypoint and given a new target
								// now. jazza.Init waits until step 10, which runs it because this
								// field stays set.
								jazza.transform.position = jazza.waypoints[Random.Range(0, jazza.waypoints.Count)].transform.position;
								jazza.SetNewTargetPosition();

								lc.spawnableVectors.Remove(spawnableVector);
								break;
							}
					
						// A chest spawns when at least three rooms came before and the last built
						// room had none, or, from two rooms on, when a roll of 0.666 or less
						// succeeds. At exactly two rooms, only the roll applies.
						case "TreasureChest":
							if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) {
								if ((lc.roomsCreated.Count + lc.roomsClearedInPreviousGame >= 3 && !lc.roomsCreated[lc.roomsCreated.Count - 1].containsATreasureChest) || (lc.roomsCreated.Count + lc.roomsClearedInPreviousGame >= 2 && Random.Range(0f, 1f) <= 0.666f)) {
									treasureChest = 
										(
										(GameObject)Instantiate (
											requiredObject, 
											spawnableVector * lc.scale - new Vector2 (0f, 1.5f), 
											Quaternion.identity
										)
										).GetComponent<TreasureChest> ();
									treasureChest.Init(hero);
									treasureChest.transform.parent = lc.currentLevelContainer.transform;
									lc.spawnableVectors.Remove(spawnableVector);

									// Mirrors the chest sprites when the tile has no floor to its
									// left but floor to its right.
									if (
										!
										lc.floorVectors.Contains(
											spawnableVector - 
											new Vector2(1f, 0f)
										) 
									&&
										lc.floorVectors.Contains(
											spawnableVector + 
											new Vector2(1f, 0f)
										)
									) {
										Vector3 tSprLocalScale = treasureChest.sprites.transform.localScale;
										tSprLocalScale.x = tSprLocalScale.x * -1;
										treasureChest.sprites.transform.localScale = tSprLocalScale;
									}
								}
							}
							break;

						// Home layout around T, the tile lc.GetTopMostFloorVector returns. A
						// column rises to T+(0,3); row y+3 reaches x+3 (old man, soul door), with
						// extensions to x+4 (level-up statue) and x-2 (challenge keeper). A second
						// column rises to y+5 with a row to x+3 (cat lady, basket). A 7-by-3 grid
						// around T has five tiles cut out.
						case "VialsArea":
							{
							topMostFloorVector = lc.GetTopMostFloorVector();
							lc.floorVectors.Add(topMostFloorVector + new Vector2(0f, 1f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(0f, 2f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(0f, 3f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(1f, 3f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(2f, 3f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(3f, 3f));

							oldMan = Instantiate(
								lc.oldMan1Prefab,
								(topMostFloorVector + new Vector2(2f, 2.5f)) * lc.scale,
								Quaternion.identity
							).GetComponent<OldMan1>();
							oldMan.Init(hero);
							oldMan.transform.parent = lc.currentLevelContainer.transform;

							Vector3 oldManLocalScale = oldMan.transform.localScale;
							oldManLocalScale.x = -1;
							oldMan.transform.localScale = oldManLocalScale;

							lockedBlock = Instantiate(
								lc.lockedBlockPrefab,
								(topMostFloorVector + new Vector2(3f, 3f)) * lc.scale,
								Quaternion.identity
							);
							// The soul door has its interaction collider disabled, uses the
							// desaturated sprite, and is lifted 2.66 units.
							lockedBlock.name = "Soul Door";
							lockedBlock.transform.parent = lc.currentLevelContainer.transform;

							GameObject lockedBlockInteractionTrigger = 
								lockedBlock.transform.Find("InteractionTrigger").gameObject;
							lockedBlockInteractionTrigger.GetComponent<BoxCollider2D>().enabled = false;

							Vector3 lockedBlockLocalScale = lockedBlock.transform.localScale;
							lockedBlockLocalScale.x = lockedBlockLocalScale.x * 1;
							lockedBlock.transform.localScale = lockedBlockLocalScale;

							lockedBlock.GetComponent<SpriteRenderer>().sprite = 
								lc.lockedDoorDesaturatedSprite;

							Vector3 lockedBlockPosition = lockedBlock.transform.position;
							lockedBlockPosition.y += 2.66f;
							lockedBlock.transform.position = lockedBlockPosition;

							lc.floorVectors.Add(topMostFloorVector + new Vector2(4f, 3f));
							LevelUpStatue levelUpStatue = 
								Instantiate(
									hero.ui.prefabMaster.levelUpStatue,
									(topMostFloorVector + new Vector2(4f, 3f)) * lc.scale -
									new Vector2(0, 1.5f),
									Quaternion.identity
								).GetComponent<LevelUpStatue>();
							levelUpStatue.transform.parent = lc.currentLevelContainer.transform;

							lc.floorVectors.Add(topMostFloorVector + new Vector2(-1f, 3f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(-2f, 3f));
							newChallengeKeeper = 
								Instantiate(
									hero.ui.prefabMaster.challengeKeeper,
									(topMostFloorVector + new Vector2(-2f, 3f)) * lc.scale -
									new Vector2(0f, 1.5f),
									Quaternion.identity
								).GetComponent<ChallengeKeeper>();
							newChallengeKeeper.transform.parent = lc.currentLevelContainer.transform;

							lc.floorVectors.Add(topMostFloorVector + new Vector2(0f, 4f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(0f, 5f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(1f, 5f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(2f, 5f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(3f, 5f));

							catLady = 
								Instantiate(
									lc.prefabMaster.catLady,
									(topMostFloorVector + new Vector2(2f, 5f)) * lc.scale + new Vector2(0, 0),
									Quaternion.identity
								).GetComponent<CatLady>();
							catLady.hero = hero;
							catLady.transform.parent = lc.currentLevelContainer.transform;

							basket =
								Instantiate(
									lc.prefabMaster.pixelKittenBasket,
									(topMostFloorVector + new Vector2(3f, 5f)) * lc.scale -
									new Vector2(0, 1.5f),
									Quaternion.identity
								).GetComponent<PixelKittenBasket>();
							basket.transform.parent = lc.currentLevelContainer.transform;
							basket.Init(hero);

							catLady.basket = basket;

							for (int VgX = -3; VgX <= 3; VgX++) {
								for (int VgY = -1; VgY <= 1; VgY++) {
									lc.floorVectors.Add(topMostFloorVector + new Vector2(VgX, VgY));
								}
							}

							// List.Remove drops one matching entry per call. (0,0) is removed
							// twice: once for the copy the grid just added, and once for any
							// earlier copy such as T itself; -0f equals 0f, so both calls match.
							lc.floorVectors.Remove(topMostFloorVector + new Vector2(-3f, -1f));
							lc.floorVectors.Remove(topMostFloorVector + new Vector2(3f, -1f));

							lc.floorVectors.Remove(topMostFloorVector + new Vector2(-1f, 0f));
							lc.floorVectors.Remove(topMostFloorVector + new Vector2(-0f, 0f));
							lc.floorVectors.Remove(topMostFloorVector + new Vector2(-0f, 0f));
							lc.floorVectors.Remove(topMostFloorVector + new Vector2(1f, 0f));

							// These tiles go straight into the pool because step 1 ran before this
							// layout existed; (4,0) is also added as floor.
							lc.spawnableVectors.Add(topMostFloorVector + new Vector2(2f, 0f));
							lc.spawnableVectors.Add(topMostFloorVector + new Vector2(3f, 0f));
							lc.spawnableVectors.Add(topMostFloorVector + new Vector2(4f, 0f));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(4f, 0f));

							// The vials waypoint goes one tile above T and registers through
							// InitWaypoint without the first-room check that the Waypoint tag
							// applies.
							Vector2 wscVector = topMostFloorVector + new Vector2(0f, 1f);
							Waypoint vialsWaypoint = 
								Instantiate(
									lc.prefabMaster.waypoint,
									wscVector * lc.scale,
									Quaternion.identity
								).GetComponent<Waypoint>();
							InitWaypoint(vialsWaypoint, wscVector);

							// The key's rotation is frozen, its z angle is zeroed and its audio is
							// muted.
							GameObject smallKeyPrefab = lc.prefabMaster.smallKey;
							GameObject smallKey =
								Instantiate(
									smallKeyPrefab,
									(topMostFloorVector + new Vector2(-1f, 1f)) * lc.scale -
									new Vector2(0f, 1.1225f),
									Quaternion.identity
								);
							smallKey.GetComponent<SmallKey>().Init(hero);
							smallKey.transform.parent = lc.currentLevelContainer.transform;

							smallKey.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
							Vector3 keyLocalEulerAngles = smallKey.transform.localEulerAngles;
							keyLocalEulerAngles.z = 0f;
							smallKey.transform.localEulerAngles = keyLocalEulerAngles;
							smallKey.GetComponent<AudioSource>().volume = 0f;

							// This quest giver becomes homeTownManager.ladyT, with scale x set to
							// 1.
							QuestGiver ladyTAtHome = 
								Instantiate(
									lc.prefabMaster.questGiver,
									(topMostFloorVector + new Vector2(1f, 0.5f)) * lc.scale,
									Quaternion.identity
								).GetComponent<QuestGiver>();
							ladyTAtHome.Init(hero);
							ladyTAtHome.transform.parent = lc.currentLevelContainer.transform;
							Vector3 ladyTAtHomeLocalScale = ladyTAtHome.transform.localScale;
							ladyTAtHomeLocalScale.x = 1;
							ladyTAtHome.transform.localScale = ladyTAtHomeLocalScale;
							hero.ui.homeTownManager.ladyT = ladyTAtHome;

							GameObject vsyncTerminal = null;
							// A terminal is placed only when an object tagged IS_DESKTOP exists.
							// The punisher then moves one tile right, from T+(0,-1.5) to
							// T+(1,-1.5).
							if ((bool)GameObject.FindWithTag("IS_DESKTOP")) {
								vsyncTerminal =
									Instantiate(
										lc.prefabMaster.vsyncTerminal,
										(topMostFloorVector + new Vector2(0f, -1f)) * lc.scale,
										Quaternion.identity
									);
								vsyncTerminal.transform.parent = lc.currentLevelContainer.transform;
							}
							int punisherAdjustment = vsyncTerminal == null ? 0 : 1;
							Punisher punisher =
								Instantiate(
									lc.prefabMaster.punisher,
									(topMostFloorVector + new Vector2(0f + punisherAdjustment, 0f - 1.5f)) * lc.scale,
									Quaternion.identity
								).GetComponent<Punisher>();
							punisher.transform.parent = lc.currentLevelContainer.transform;
							// hero.ui.punisher now points at this new punisher. Later required
							// objects and later steps of this room test
							// hero.ui.punisher.finalPunishments, so they read this one.
							hero.ui.punisher = punisher;
							punisher.Init(hero);

							GameObject versionia;
							// Versionia is spawned only when an object tagged SHOW_VERSIONIA
							// exists and the second tag tested here is absent.
							if ((bool)GameObject.FindWithTag("SHOW_VERSIONIA") && !(bool)GameObject.FindWithTag("IS_STEAM")) {
								versionia =
									Instantiate(
										lc.prefabMaster.versionia,
										(topMostFloorVector + new Vector2(0f - 1f, 0f - 1f)) * lc.scale,
										Quaternion.identity
									);
								versionia.transform.parent = lc.currentLevelContainer.transform;
							}

							// Under the shield challenge, no rhino cat is placed and
							// homeTownManager.mrBigguns keeps its previous value.
							if (ChallengeManager.Get().currentChallenge.type != ChallengeType.ShieldChallenge) {
								RhinoCat rhinoCat =
									Instantiate(
										lc.prefabMaster.mrBigguns,
										(topMostFloorVector + new Vector2(0f - 2f, 0f - 1f)) * lc.scale,
										Quaternion.identity
									).GetComponent<RhinoCat>();
								rhinoCat.transform.parent = lc.currentLevelContainer.transform;

								Vector3 mrbigLocalScale = rhinoCat.transform.localScale;
								mrbigLocalScale.x = mrbigLocalScale.x * -1;
								rhinoCat.transform.localScale = mrbigLocalScale;

								hero.ui.homeTownManager.mrBigguns = rhinoCat;

								rhinoCat.Init(hero);
							}

							// The home merchant stands at T+(2,-1.5), mirrored, and is stored in
							// hero.homeTownMerchant.
							GameObject wanderingMerchant =
								Instantiate(
									lc.prefabMaster.wanderingMerchant,
									(topMostFloorVector + new Vector2(0f + 2f, 0f -1.5f)) * lc.scale,
									Quaternion.identity
								);
							wanderingMerchant.transform.parent = lc.currentLevelContainer.transform;
							Vector3 wmLocalScale = wanderingMerchant.transform.localScale;
							wmLocalScale.x = -1;
							wanderingMerchant.transform.localScale = wmLocalScale;
							wanderingMerchant.GetComponent<Merchant>().InitWithType(MerchantType.Home, hero);
							hero.homeTownMerchant = wanderingMerchant.GetComponent<Merchant>();

							// The town exit is a locked block at T+(4,0) with floor at (4,0) and
							// (5,0).
							GameObject townExit =
								Instantiate(
									lc.prefabMaster.lockedBlock,
									(topMostFloorVector + new Vector2(0f + 4f, 0f)) * lc.scale,
									Quaternion.identity
								);
							townExit.transform.parent = lc.currentLevelContainer.transform;
							lc.floorVectors.Add(topMostFloorVector + new Vector2(0f + 4f, 0));
							lc.floorVectors.Add(topMostFloorVector + new Vector2(0f + 5f, 0));

							// The guard stands 9 tiles right of and 18 below T. With blood
							// allowed, a random gib pile 0.75 tiles to its right is muted,
							// stripped of its GibContainer and particle systems, and set as the
							// guard's look target. Otherwise the guard calls
							// CreateFakeObjectToLookAt.
							GameObject guardObject =
								Instantiate(
									lc.prefabMaster.guard,
									(topMostFloorVector + new Vector2(0f + 9f, 0f - 18f)) * lc.scale,
									Quaternion.identity
								);
							guardObject.transform.parent = lc.currentLevelContainer.transform;
							if (SettingsManager.Global.savedSettings.allowBlood) {
								GibContainer gibContainer = 
									lc.prefabMaster.commonGibContainers[Random.Range(0, lc.prefabMaster.commonGibContainers.Count)];
								gibContainer = 
									Instantiate(
										gibContainer.gameObject, 
										(topMostFloorVector + new Vector2(0f + 9.75f, 0f - 18f)) * lc.scale, 
										Quaternion.identity
									).GetComponent<GibContainer>();
								gibContainer.transform.parent = lc.currentLevelContainer.transform;
								gibContainer.hero = hero;
								GameObject gibbies = gibContainer.gameObject;
								gibbies.GetComponent<AudioSource>().volume = 0f;
								gibbies.SetActive(true);
								Destroy(gibbies.GetComponent<GibContainer>());
								hero.ui.prefabMaster.CreateBloodSplat(gibContainer.transform.position);
								hero.ui.prefabMaster.CreateBloodSplat(gibContainer.transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-2f, 0f), 0f));
								hero.ui.prefabMaster.CreateBloodSplat(gibContainer.transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-2f, 0f), 0f));
								hero.ui.prefabMaster.CreateBloodSplat(gibContainer.transform.position + new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), 0f));
								hero.ui.prefabMaster.CreateBloodSplat(gibContainer.transform.position + new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), 0f));
								guardObject.GetComponent<ObjectAlwaysFacesObject>().targetObject = gibbies;
								foreach (Component c in gibbies.GetComponentsInChildren<Gib>(true)) {
									c.GetComponent<Gib>().DestroyParticleSystems();
								}
							} else {
								guardObject.GetComponent<Guard>().CreateFakeObjectToLookAt();
							}

							// Sets lc's upcoming room sequence. The right passage refills the
							// sequence only when it is empty.
							lc.SetUpcomingRoomsFromRandomSequence();
							break;
							}

						// The banner is placed at the tile's world position without the half-tile
						// drop used for shrines and chests.
						case "FlagBanner":
							flag = 
								(GameObject) Instantiate(
									requiredObject, 
									spawnableVector * lc.scale, 
									Quaternion.identity
								);
							flag.transform.parent = lc.currentLevelContainer.transform;
							flag.GetComponent<FlagBanner>().Init(hero);
							lc.spawnableVectors.Remove(spawnableVector);
							break;

						// The key is lowered 1.114462 world units, its rotation is frozen, its z
						// angle is zeroed and its audio is muted.
						case "SmallKey":
							{
								smallKey = 
									(GameObject) Instantiate(
										requiredObject, 
										spawnableVector * lc.scale + new Vector2(0f, -1.114462f), 
										Quaternion.identity
									);
								smallKey.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
								Vector3 keyLocalEulerAngles = smallKey.transform.localEulerAngles;
								keyLocalEulerAngles.z = 0f;
								smallKey.transform.localEulerAngles = keyLocalEulerAngles;
								smallKey.GetComponent<AudioSource>().volume = 0f;
								smallKey.transform.parent = lc.currentLevelContainer.transform;
								lc.spawnableVectors.Remove(spawnableVector);
								break;
							}

						// The NPC is mirrored on x and removes its tile from the pool even if it
						// is destroyed below.
						case "NPC":
							{
								npc = 
									(GameObject) Instantiate(
										requiredObject, 
										spawnableVector * lc.scale, 
										Quaternion.identity
									);
								npc.transform.parent = lc.currentLevelContainer.transform;

								Vector3 npcLocalScale = npc.transform.localScale;
								npcLocalScale.x = npcLocalScale.x * -1;
								npc.transform.localScale = npcLocalScale;

								lc.spawnableVectors.Remove(spawnableVector);

								// In Encampment rooms, a quest giver or a rhino cat is registered
								// with homeTownManager.
								if (lc.roomToCreate.prefab == LevelCreatorRoomPrefab.Encampment) {
									if (npc.GetComponent<QuestGiver>() != null) {
										hero.ui.homeTownManager.ladyT = npc.GetComponent<QuestGiver>();
									} else if (npc.GetComponent<RhinoCat>() != null) {
										hero.ui.homeTownManager.mrBigguns = npc.GetComponent<RhinoCat>();
									}
								}

								// An apparition is destroyed under the no-hearts final punishment
								// or the one-hundred-health challenge; otherwise it is
								// initialised.
								QuestGiverApparition qga = npc.GetComponent<QuestGiverApparition>();
								if (qga != null) {
									if (hero.ui.punisher.finalPunishments.NoHeartsFromSlainEnemies() || ChallengeManager.Get().currentChallenge.type == ChallengeType.OneHundredHealthChallenge) {
										Destroy(npc);
									} else {
										qga.Init(hero);
									}
								}

								break;
							}

						// The door is lowered 0.1121213 units after being placed at the tile's
						// world position.
						case "Door":
							{
								doorComponent = 
									(Instantiate(
										requiredObject, 
										spawnableVector * lc.scale, 
										Quaternion.identity
									) as GameObject).GetComponent<Door>();
								doorComponent.transform.parent =lc.currentLevelContainer.transform;
								Vector3 doorPosition = doorComponent.transform.position;
								doorPosition.y = doorPosition.y - 0.1121213f;
								doorComponent.transform.position = doorPosition;
							
								lc.spawnableVectors.Remove(spawnableVector);
								break;
							}
					// The passage is created without a position and added to the room's passages;
					// its side decides where its corridor is dug.
					case "Passage":
						requiredPassage = (Instantiate(requiredObject) as GameObject).GetComponent<LevelCreatorPassage>();

						requiredPassage.transform.parent = lc.currentLevelContainer.transform;
						lc.currentLevelContainer.GetComponent<LevelCreatorRoom>().passages.Add(requiredPassage);

						// Links this passage both ways with the first passage on the opposite side
						// in the last built room, for example a Left passage with that room's
						// Right one. Each side's nextLevelContainer points at the other's room,
						// and this passage becomes the one the heroes arrive through.
						if (requiredPassage.createSisterPassageFromPreviousRoom) {
							previousRoom = lc.roomsCreated[lc.roomsCreated.Count - 1];
							requiredPassage.nextRoom = previousRoom;
							previousSideRequired = (requiredPassage.side == LevelCreatorPassageSide.Left ? LevelCreatorPassageSide.Right : LevelCreatorPassageSide.Left);
							foreach (LevelCreatorPassage passage in previousRoom.passages) {
								if (passage.side == previousSideRequired) {
									requiredPassage.sisterPassage = passage;
									requiredPassage.nextLevelContainer = requiredPassage.nextRoom.gameObject;
									requiredPassage.sisterPassage.GetComponent<LevelCreatorPassage>().sisterPassage = requiredPassage;
									requiredPassage.sisterPassage.GetComponent<LevelCreatorPassage>().nextLevelContainer = lc.currentLevelContainer;
									break;
								}
							}


							lc.passageHeroIsEntering = requiredPassage;
						}

						switch (requiredPassage.side) {
						case LevelCreatorPassageSide.Right:
							{
								// Go through each of these vectors & work out the largest x value.
								Vector2 rightMostFloorPosition = Vector2.zero;
								bool rightMostFloorVectorFound = false;

								// The strict comparison keeps the first tile found among ties in
								// list order: (3,2),(7,1),(7,4) gives (7,1).
								foreach (Vector2 v in lc.floorVectors) {
									if (!rightMostFloorVectorFound || v.x > rightMostFloorPosition.x) {
										rightMostFloorPosition = v;
										rightMostFloorVectorFound = true;
									}
								}

								// In hydra lairs, the corridor starts two rows above the rightmost
								// floor tile.
								if (lc.roomToCreate.prefab == LevelCreatorRoomPrefab.HydraLair) {
									rightMostFloorPosition += new Vector2(0, 2f);
								}

								// The elevator shaft's bottom replaces the search result when the
								// ElevatorShaft set piece ran earlier in this loop.
								if (hasElevatorPassageVector) {
									rightMostFloorPosition = elevatorPassageVector;
								}

								// The start tile and the three tiles beyond it become passage
								// floor, and its row goes to lc.pinwheelYs. A start at (12,3) adds
								// (13,3) to (15,3) and sets rightMostPassageFloorVector to (15,3).
								lc.passageFloorVectors.Add(rightMostFloorPosition);
								lc.pinwheelYs.Add ((int) rightMostFloorPosition.y);

								for (x = 0; x < 3; x++) {
									lc.floorVectors.Add(rightMostFloorPosition + new Vector2(1 + x, 0));
									lc.passageFloorVectors.Add(rightMostFloorPosition + new Vector2(1 + x, 0));		
								}

								lc.rightMostPassageFloorVector = rightMostFloorPosition + new Vector2(3f, 0f);

								{
								LevelCreatorRoom newRoom = null;
								// The next room is taken from the front of
								// lc.upcomingRoomsToCreate, which is refilled from a random
								// sequence when it is empty.
								if (lc.upcomingRoomsToCreate.Count == 0) {
									lc.SetUpcomingRoomsFromRandomSequence();
								}
								newRoom = lc.upcomingRoomsToCreate[0];
								lc.upcomingRoomsToCreate.RemoveAt(0);
								requiredPassage.nextRoom = newRoom;

								// The fade sits two tiles past the start, rotated 270, and is
								// linked to the passage.
								pftb = (
									Instantiate(
										lc.passageFadeToBlackPrefab, 
										(rightMostFloorPosition + new Vector2(2f, 0f)) * lc.scale,
										Quaternion.identity
									) as GameObject
								).GetComponent<PassageFadeToBlack>();
								pftb.name = "PassageFadeToBlack Right";
								pftb.transform.parent = lc.currentLevelContainer.transform;
								Vector3 pftb2Euler = pftb.transform.localEulerAngles;
								pftb2Euler.z = 270;
								pftb.transform.localEulerAngles = pftb2Euler;
								pftb.passage = requiredPassage;

								// The three wall tiles just past the corridor end, in rows -1 to
								// +1, are added to the hidden-sprite list that step 5 reads.
								lc.vectorsWithHiddenSprites.Add(lc.rightMostPassageFloorVector + new Vector2(1f, 1f));
								// Hide all 3 for now...
								lc.vectorsWithHiddenSprites.Add(lc.rightMostPassageFloorVector + new Vector2(1f, 0f));
								lc.vectorsWithHiddenSprites.Add(lc.rightMostPassageFloorVector + new Vector2(1f, -1f));

								// Heroes entering through this passage appear on the first
								// corridor tile. A startLocked passage also puts a locked block on
								// that tile.
								requiredPassage.heroSpawnVector = rightMostFloorPosition + new Vector2(1f, 0f);
								requiredPassage.fadeToBlack = pftb;

								if (requiredPassage.startLocked) {
									lockedBlock = Instantiate (lc.lockedBlockPrefab, (rightMostFloorPosition + new Vector2 (1f, 0f)) * lc.scale, Quaternion.identity);
									lockedBlock.transform.parent = lc.currentLevelContainer.transform;
								}

								// The invisible coin wall is placed on that same first corridor
								// tile.
								InvisibleCoinWall icw = Instantiate(lc.prefabMaster.invisibleCoinWall, (rightMostFloorPosition + new Vector2(1f, 0f)) * lc.scale, Quaternion.identity).GetComponent<InvisibleCoinWall>();
								icw.sideOfRoom = "right";
								icw.transform.parent = lc.currentLevelContainer.transform;
								// The row is recorded for the jailed-merchant test later in this
								// same loop.
								rows.Add((int) rightMostFloorPosition.y);

								}

								break;
							}
							case LevelCreatorPassageSide.Left:
							{
								// Mirror of the right side using the smallest x. It takes no next
								// room from the queue, places no locked block and records no row;
								// nextRoom is set only through the sister-passage link above.
								Vector2 leftMostFloorPosition = Vector2.zero;
								bool leftMostFloorVectorFound = false;
								foreach (Vector2 v in lc.floorVectors) {
									if (!leftMostFloorVectorFound || v.x < leftMostFloorPosition.x) {
										leftMostFloorPosition = v;
										leftMostFloorVectorFound = true;
									}
								}

								lc.passageFloorVectors.Add (leftMostFloorPosition);
								for (x = 0; x < 3; x++) {
									lc.floorVectors.Add(leftMostFloorPosition - new Vector2(1 + x, 0));
									lc.passageFloorVectors.Add(leftMostFloorPosition - new Vector2(1 + x, 0));		
								}
								lc.leftMostPassageFloorVector = leftMostFloorPosition - new Vector2(3f, 0f);
								lc.pinwheelYs.Add((int) lc.leftMostPassageFloorVector.y);

								pftb = (
									Instantiate(
										lc.passageFadeToBlackPrefab, 
										(leftMostFloorPosition - new Vector2(2f, 0f)) * lc.scale,
										Quaternion.identity
									) as GameObject
								).GetComponent<PassageFadeToBlack>();
								pftb.transform.parent = lc.currentLevelContainer.transform;
								Vector3 pftbtwoEuler = pftb.transform.localEulerAngles;
								pftbtwoEuler.z = 90f;
								pftb.transform.localEulerAngles = pftbtwoEuler;

								// Every hero's soulPassagePoint is set to this fade's soulPoint.
								foreach (Hero hero in hero.ui.gameInfo.heroes) {
									hero.soulPassagePoint = pftb.soulPoint;
								}

								pftb.passage = requiredPassage;

								lc.vectorsWithHiddenSprites.Add(lc.leftMostPassageFloorVector + new Vector2(-1f, 1f));
								// Hide all 3 for now...
								lc.vectorsWithHiddenSprites.Add(lc.leftMostPassageFloorVector + new Vector2(-1f, 0f));
								lc.vectorsWithHiddenSprites.Add(lc.leftMostPassageFloorVector + new Vector2(-1f, -1f));

								requiredPassage.heroSpawnVector = leftMostFloorPosition - new Vector2(1f, 0f);
								requiredPassage.fadeToBlack = pftb;

								InvisibleCoinWall icw = Instantiate(lc.prefabMaster.invisibleCoinWall, (leftMostFloorPosition - new Vector2(1f, 0f)) * lc.scale, Quaternion.identity).GetComponent<InvisibleCoinWall>();
								icw.sideOfRoom = "left";
								Vector3 icwLocalScale = icw.transform.localScale;
								icwLocalScale.x = icwLocalScale.x * -1;
								icw.transform.localScale = icwLocalScale;
								icw.transform.parent = lc.currentLevelContainer.transform;

							
								break;
							}
						}

						break;

					case "Waypoint":
						// A count of 1 means one room has been finished before this one. Together
						// with no rooms cleared in a previous game, the waypoint is skipped.
						if (lc.roomsCreated.Count == 1 && lc.roomsClearedInPreviousGame == 0) {
							// No waypoint on the first room
						} else {
							waypoint = (Instantiate(requiredObject, spawnableVector * lc.scale, Quaternion.identity) as GameObject).GetComponent<Waypoint>();
							InitWaypoint(waypoint, spawnableVector);
						}

						break;

					// The pinwheel is created without a position and handed to
					// lc.InitialisePinwheel; the random tile is neither used nor removed.
					case "Pinwheel":
						pinwheel = (Instantiate(requiredObject) as GameObject).GetComponent<Pinwheel>();
						lc.InitialisePinwheel(pinwheel);


						break;

					// Hydra lair: from S, adds columns x+1..x+4 over rows 0 to 2 and columns
					// x+5..x+8 over rows -1 to 2, 28 tiles in all.
					case "HydraLair":
						{
							spawnZaeries = false;

							spawnableVector = lc.GetRightMostSpawnableVector();

							lc.floorVectors.Add(spawnableVector + new Vector2(1f, 0f));
							lc.floorVectors.Add(spawnableVector + new Vector2(1f, 1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(1f, 2f));

							lc.floorVectors.Add(spawnableVector + new Vector2(2f, 0f));
							lc.floorVectors.Add(spawnableVector + new Vector2(2f, 1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(2f, 2f));

							lc.floorVectors.Add(spawnableVector + new Vector2(3f, 0f));
							lc.floorVectors.Add(spawnableVector + new Vector2(3f, 1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(3f, 2f));

							lc.floorVectors.Add(spawnableVector + new Vector2(4f, 0f));
							lc.floorVectors.Add(spawnableVector + new Vector2(4f, 1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(4f, 2f));

							lc.floorVectors.Add(spawnableVector + new Vector2(5f, -1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(5f, 0f));
							lc.floorVectors.Add(spawnableVector + new Vector2(5f, 1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(5f, 2f));

							lc.floorVectors.Add(spawnableVector + new Vector2(6f, -1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(6f, 0f));
							lc.floorVectors.Add(spawnableVector + new Vector2(6f, 1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(6f, 2f));

							lc.floorVectors.Add(spawnableVector + new Vector2(7f, -1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(7f, 0f));
							lc.floorVectors.Add(spawnableVector + new Vector2(7f, 1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(7f, 2f));

							lc.floorVectors.Add(spawnableVector + new Vector2(8f, -1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(8f, 0f));
							lc.floorVectors.Add(spawnableVector + new Vector2(8f, 1f));
							lc.floorVectors.Add(spawnableVector + new Vector2(8f, 2f));

							lc.pinwheelXs.Add((int)spawnableVector.x + 3);
							lc.pinwheelXs.Add((int)spawnableVector.x + 4);

							List<TreasureChest> tcList = new List<TreasureChest>();
							TreasureChest tc = null;
							int xs;
							Vector2 tcSpawnPosition;

							// One boss-locked chest per hero at columns 3, 2, 1 and so on, on row
							// 1 lowered 1.5 tiles before scaling, so at tile row -0.5.
							if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) {
								for (xs = 0; xs < hero.ui.gameInfo.heroes.Count; xs++) {
									tcSpawnPosition = (spawnableVector + new Vector2(3 - xs, 1f) - new Vector2(0f, 1.5f)) * lc.scale;
									tc = (Instantiate(lc.prefabMaster.treasureChest, tcSpawnPosition, Quaternion.identity) as GameObject).GetComponent<TreasureChest>();
									tc.transform.parent = lc.currentLevelContainer.transform;
									tc.lockedByBoss = true;
									tc.Init(hero);
									tcList.Add(tc);
								}
							}

							// The water, grime, fade, damage and hydra prefabs all come from the
							// HydraLairRoom component on roomToCreate, which must be present.
							HydraLairRoom hlr = lc.roomToCreate.GetComponent<HydraLairRoom>();

							// The ceiling block sits at (5,3), stretched to x scale 5.25, with its
							// sprite hidden.
							GameObject ceilingBlock = 
								Instantiate(
									hlr.wallBlockPrefab, 
									(spawnableVector + new Vector2(5f, 3f)) * lc.scale,
									Quaternion.identity
								);
							ceilingBlock.name = "HydraCeilingBlock";

							Vector3 clLocalScale = ceilingBlock.transform.localScale;
							clLocalScale.x = 5.25f;
							ceilingBlock.transform.localScale = clLocalScale;
							ceilingBlock.GetComponent<SpriteRenderer>().enabled = false;
							ceilingBlock.transform.parent = lc.currentLevelContainer.transform;

							GameObject ceilingLines =
								Instantiate(
									hlr.grimeContainerPrefab, 
									(spawnableVector + new Vector2(4f, -1f)) * lc.scale,
									Quaternion.identity
								);
							ceilingLines.transform.parent = lc.currentLevelContainer.transform;

							GameObject waterLine = 
								Instantiate(
									hlr.grimeOnBlocksPrefab,
									(spawnableVector + new Vector2(4f, -1f)) * lc.scale + new Vector2(0.75f, 0f),
									Quaternion.identity
								);
							Vector3 wlLocalEulerAngles = waterLine.transform.localEulerAngles;
							wlLocalEulerAngles.z = 270;
							waterLine.transform.localEulerAngles = wlLocalEulerAngles;
							waterLine.transform.parent = lc.currentLevelContainer.transform;

							waterLine =
								Instantiate(
									hlr.grimeOnBlocksPrefab,
									(spawnableVector + new Vector2(9f, -1f)) * lc.scale - new Vector2(0.75f, 0f),
									Quaternion.identity
								);
							Vector3 wlLocalEulerAngles2 = waterLine.transform.localEulerAngles;
							wlLocalEulerAngles2.z = 90;
							waterLine.transform.localEulerAngles = wlLocalEulerAngles2;
							waterLine.transform.parent = lc.currentLevelContainer.transform;

							waterLine =
								Instantiate(
									hlr.grimeOnBlocksPrefab,
									(spawnableVector + new Vector2(6f, -2f)) * lc.scale + new Vector2(1.5f, 0.75f),
									Quaternion.identity
								);
							Vector3 wlLocalScale = waterLine.transform.localScale;
							wlLocalScale.x = 12f;
							waterLine.transform.localScale = wlLocalScale;
							waterLine.transform.parent = lc.currentLevelContainer.transform;

							GameObject splashCreator =
								Instantiate(
									hlr.splashCreatorPrefab,
									(spawnableVector + new Vector2(4f, 0f)) * lc.scale,
									Quaternion.identity
								);
							splashCreator.transform.parent = lc.currentLevelContainer.transform;

							GameObject waterBubbles =
								Instantiate(
									hlr.waterBubblesPrefab,
									(spawnableVector + new Vector2(4f, 0f)) * lc.scale + new Vector2(7.018991f, -4.224271f),
									Quaternion.identity
								);
							waterBubbles.transform.parent = lc.currentLevelContainer.transform;

							GameObject waterSprite =
								Instantiate(
									hlr.waterContainerPrefab,
									(spawnableVector + new Vector2(4f, 0f)) * lc.scale,
									Quaternion.identity
								);
							waterSprite.transform.parent = lc.currentLevelContainer.transform;

							GameObject surfaceSprite =
								Instantiate(
									hlr.waterSurfacePoppingPrefab,
									(spawnableVector + new Vector2(6f, 0f)) * lc.scale + new Vector2(1.5f, -1.5f),
									Quaternion.identity
								);
							surfaceSprite.transform.parent = lc.currentLevelContainer.transform;

							GameObject fadeToBlack = 
								Instantiate(
									hlr.fadeToBlackPrefab,
									(spawnableVector + new Vector2(5f, -1f)) * lc.scale,
									Quaternion.identity
								);
							Vector3 fadeToBlackLocalEulerAngles = fadeToBlack.transform.localEulerAngles;
							fadeToBlackLocalEulerAngles.z = -270f;
							fadeToBlack.transform.localEulerAngles = fadeToBlackLocalEulerAngles;
							fadeToBlack.transform.parent = lc.currentLevelContainer.transform;

							fadeToBlack = 
								Instantiate(
									hlr.fadeToBlackPrefab,
									(spawnableVector + new Vector2(8f, -1f)) * lc.scale,
									Quaternion.identity
								);
							Vector3 fadeToBlackLocalEulerAngles2 = fadeToBlack.transform.localEulerAngles;
							fadeToBlackLocalEulerAngles2.z = 270f;
							fadeToBlack.transform.localEulerAngles = fadeToBlackLocalEulerAngles2;
							fadeToBlack.transform.parent = lc.currentLevelContainer.transform;

							fadeToBlack = 
								Instantiate(
									hlr.fadeToBlackPrefab,
									(spawnableVector + new Vector2(6f, -1f)) * lc.scale + new Vector2(1.5f, 0f),
									Quaternion.identity
								);
							Vector3 fadeToBlackLocalEulerAngles3 = fadeToBlack.transform.localEulerAngles;
							fadeToBlackLocalEulerAngles3.z = 180f;
							fadeToBlack.transform.localEulerAngles = fadeToBlackLocalEulerAngles3;
							Vector3 fadeToBlackLocalScale = fadeToBlack.transform.localScale;
							fadeToBlackLocalScale.x = 12f;
							fadeToBlack.transform.localScale = fadeToBlackLocalScale;
							fadeToBlack.transform.parent = lc.currentLevelContainer.transform;

							GameObject wdt =
								Instantiate(
									hlr.waterDamageTriggerPrefab,
									(spawnableVector + new Vector2(6f, -1f)) * lc.scale + new Vector2(1.5f, 0f),
									Quaternion.identity
								);
							Vector3 wdtLocalEulerAngles = wdt.transform.localEulerAngles;
							wdtLocalEulerAngles.z = -180f;
							wdt.transform.localEulerAngles = wdtLocalEulerAngles;
							wdt.transform.parent = lc.currentLevelContainer.transform;
							// The water damage trigger uses the hydra damage stat.
							wdt.GetComponent<HydraWaterDamageTrigger>().damage = lc.hydraStats.damage;

							GameObject waterGlow =
								Instantiate(
									hlr.waterGlowPrefab,
									(spawnableVector + new Vector2(6f, 0f)) * lc.scale + new Vector2(1.5f, -1.432495f),
									Quaternion.identity
								);
							waterGlow.transform.parent = lc.currentLevelContainer.transform;


							HydraManager hydraManager = 
								(Instantiate(
									hlr.managerPrefab,
									(spawnableVector + new Vector2(4f, 0f)) * lc.scale,
									Quaternion.identity
								) as GameObject).GetComponent<HydraManager>();
							hydraManager.transform.parent = lc.currentLevelContainer.transform;

							// Each head's max health is the stat times the hero count times 0.666,
							// truncated; for example, 300 × 2 × 0.666 = 399.6 gives 399.
							float hydraHealthModifier = 0.666f;

							Hydra hydraOne = null;
							hydraOne = (Instantiate(
								hlr.hydraPrefab,
								(spawnableVector + new Vector2(6f, -2f)) * lc.scale + new Vector2(-0.87f, 0.8f),
								Quaternion.identity
							) as GameObject).GetComponent<Hydra>();
							hydraOne.hero = hero;
							hydraOne.number = 1;
							hydraOne.head.hydra = hydraOne;
							hydraOne.baseDamage = lc.hydraStats.damage;
							hydraOne.maxHealth = (int)(lc.hydraStats.health * hero.ui.gameInfo.heroes.Count * hydraHealthModifier);
							hydraOne.health = hydraOne.maxHealth;
							hydraOne.transform.parent = lc.currentLevelContainer.transform;
							// Head spots are staggered: hydraOne's head is lowered 2 units,
							// hydraTwo's is unchanged, and hydraThree's is raised 2.
							Vector3 headLocalPosition = hydraOne.head.headSpot.transform.localPosition;
							headLocalPosition.y = headLocalPosition.y - 2f;
							hydraOne.head.headSpot.transform.localPosition = headLocalPosition;

							// All three hydras receive the same chest list.
							foreach (TreasureChest tc2 in tcList) {
								hydraOne.treasureChests.Add(tc2);
							}
							hydraManager.hydras[0] = hydraOne;

							Hydra hydraTwo = null;
							hydraTwo = (Instantiate(
								hlr.hydraPrefab,
								(spawnableVector + new Vector2(6f, -2f)) * lc.scale + new Vector2(1.5f, 0.8f),
								Quaternion.identity
							) as GameObject).GetComponent<Hydra>();
							hydraTwo.hero = hero;
							hydraTwo.number = 2;
							hydraTwo.head.hydra = hydraTwo;
							hydraTwo.baseDamage = lc.hydraStats.damage;
							hydraTwo.maxHealth = (int)(lc.hydraStats.health * hero.ui.gameInfo.heroes.Count * hydraHealthModifier);
							hydraTwo.health = hydraTwo.maxHealth;
							hydraTwo.transform.parent = lc.currentLevelContainer.transform;
							foreach (TreasureChest tc2 in tcList) {
								hydraTwo.treasureChests.Add(tc2);
							}
							hydraManager.hydras[1] = hydraTwo;


							Hydra hydraThree = null;
							hydraThree = (Instantiate(
								hlr.hydraPrefab,
								(spawnableVector + new Vector2(7f, -2f)) * lc.scale + new Vector2(0.8f, 0.8f),
								Quaternion.identity
							) as GameObject).GetComponent<Hydra>();
							hydraThree.hero = hero;
							hydraThree.number = 3;
							hydraThree.head.hydra = hydraThree;
							hydraThree.baseDamage = lc.hydraStats.damage;
							hydraThree.maxHealth = (int)(lc.hydraStats.health * hero.ui.gameInfo.heroes.Count * hydraHealthModifier);
							hydraThree.health = hydraThree.maxHealth;
							hydraThree.transform.parent = lc.currentLevelContainer.transform;
							Vector3 headLocalPosition2 = hydraThree.head.headSpot.transform.localPosition;
							headLocalPosition2.y = headLocalPosition2.y + 2f;
							hydraThree.head.headSpot.transform.localPosition = headLocalPosition2;
							foreach (TreasureChest tc2 in tcList) {
								hydraThree.treasureChests.Add(tc2);
							}
							hydraManager.hydras[2] = hydraThree;

							// Init runs only after all three hydras are stored in hydras[0] to
							// hydras[2].
							hydraManager.Init(hero);

							lc.spawnableVectors.Remove(spawnableVector);

							break;
						}

					default:
						{
							// The prefab is placed at the tile's world position without a
							// half-tile drop.
							GameObject mo = 
								(GameObject)Instantiate (
									requiredObject, 
									spawnableVector * lc.scale, 
									Quaternion.identity
								);

							Monster m = mo.GetComponent<Monster> ();
							if (m != null) {
								Monster.InitMonster (m, hero, true);
								CreateEliteChestForMonster (m, spawnableVector);

								// ScreenShotSaturday rooms double the monster. The original moves
								// 0.75 units left, and a copy, initialised with false as the last
								// InitMonster argument, moves 0.75 units right. Only the original
								// gets an elite chest.
								if (lc.roomToCreate != null && lc.roomToCreate.prefab == LevelCreatorRoomPrefab.ScreenShotSaturday) {
									Vector3 movedLeft = m.transform.position;
									movedLeft.x = movedLeft.x - 0.75f;
									m.transform.position = movedLeft;
									Monster m2 = (Instantiate (
										requiredObject, 
										spawnableVector * lc.scale, 
										Quaternion.identity
									) as GameObject).GetComponent<Monster>();
									Monster.InitMonster (m2, hero, false);
									Vector3 movedRight = m2.transform.position;
									movedRight.x = movedRight.x + 0.75f;
									m2.transform.position = movedRight;
								}
							}

							// Prefabs without a Monster component are still parented and still
							// take their tile from the pool.
							mo.transform.parent = lc.currentLevelContainer.transform;
							lc.spawnableVectors.Remove(spawnableVector);
							break;
						}
					}
					}
				}
			}
		step += 1;
		break;
	case 4:
		// Step 4 offers each floor tile's eight neighbours to lc.AddWallVectorIfNeeded. Nothing
		// else in this class adds to lc.wallVectors, which steps 5, 8 and 9 read.
		foreach (Vector2 floorVector in lc.floorVectors) {
			lc.AddWallVectorIfNeeded(floorVector, new Vector2(0f, 1f));
			lc.AddWallVectorIfNeeded(floorVector, new Vector2(1f, 1f));
			lc.AddWallVectorIfNeeded(floorVector, new Vector2(1f, 0f));
			lc.AddWallVectorIfNeeded(floorVector, new Vector2(1f, -1f));
			lc.AddWallVectorIfNeeded(floorVector, new Vector2(0f, -1f));
			lc.AddWallVectorIfNeeded(floorVector, new Vector2(-1f, -1f));
			lc.AddWallVectorIfNeeded(floorVector, new Vector2(-1f, 0f));
			lc.AddWallVectorIfNeeded(floorVector, new Vector2(-1f, 1f));
		}
		step += 1;
		break;
	case 5:
		// Step 5 places one wall per wall vector; walls listed in vectorsWithHiddenSprites get
		// only their SpriteRenderer disabled.
		foreach (Vector2 wallVector in lc.wallVectors) {
			wall = (GameObject)Instantiate (
				lc.wallPrefab, 
				new Vector3(wallVector.x * lc.scale, wallVector.y * lc.scale, 0f), 
				Quaternion.identity
			);
			wall.transform.parent = lc.currentLevelContainer.transform;

			if (lc.vectorsWithHiddenSprites.Contains(wallVector)) {
				wall.GetComponent<SpriteRenderer>().enabled = false;
			}

			// boxColliders 1 to 4 are switched on toward each orthogonal neighbour that is also a
			// wall, in the order up, right, down, left. A wall at (5,5) with walls at (5,6) and
			// (4,5) enables 1 and 4. Index 0 is not touched.
			WallBlock wb = wall.GetComponent<WallBlock>();
			if (lc.wallVectors.Contains (wallVector + new Vector2 (0f, 1f))) {
				wb.boxColliders[1].enabled = true;
			}
			if (lc.wallVectors.Contains (wallVector + new Vector2 (1f, 0f))) {
				wb.boxColliders[2].enabled = true;
			}
			if (lc.wallVectors.Contains (wallVector + new Vector2 (0f, -1f))) {
				wb.boxColliders[3].enabled = true;
			}
			if (lc.wallVectors.Contains (wallVector + new Vector2 (-1f, 0f))) {
				wb.boxColliders[4].enabled = true;
			}

		}
		
		step += 1;
		break;
	case 6:
		// Step 6 places one background tile per entry of lc.floorVectors, so a vector listed twice
		// gets two tiles.
		foreach (Vector2 floorVector in lc.floorVectors) {
			floorTile = (GameObject)Instantiate (
				lc.backgroundRoomTilePrefab, 
				new Vector3(floorVector.x * lc.scale, floorVector.y * lc.scale, 0f), 
				Quaternion.identity
			);
			floorTile.transform.parent = lc.currentLevelContainer.transform;
		}
		step += 1;
		break;
	case 7:
		// Step 7 is skipped when the room has no monster count or is an attack room.
		if (lc.roomToCreate != null) {
			if (lc.roomToCreate.monstersToSpawn != Vector2.zero && !attackOfTheZaeries) {
				totalMonsters = 0;
				smallKeyHasBeenGivenToAMonster = false;

				// A dev console override is used first; otherwise the room depth, doubled under
				// the double-enemies final punishment. Three rooms built and one cleared gives 4,
				// or 8 when doubled.
				if (hero.ui.devConsole.monstersToSpawn > 0) {
					monstersToSpawn = hero.ui.devConsole.monstersToSpawn;
				} else if (lc.roomToCreate != null) {
					if (lc.roomToCreate.monstersToSpawn != Vector2.zero) {
						monstersToSpawn = lc.roomsCreated.Count + lc.roomsClearedInPreviousGame;
						if (hero.ui.punisher.finalPunishments.RoomsContainDoubleEnemies()) {
							monstersToSpawn *= 2;
						}
					} else {
						monstersToSpawn = Mathf.RoundToInt(lc.spawnableVectors.Count * Random.Range(0.5f, 0.666f));	
					}
				} else {
					monstersToSpawn = Mathf.RoundToInt(lc.spawnableVectors.Count * Random.Range(0.5f, 0.666f));	
				}


				// The loop ends when the target is reached or the pool is empty. A pinwheel pick
				// neither uses a tile nor counts toward totalMonsters.
				while (totalMonsters < monstersToSpawn && lc.spawnableVectors.Count != 0) {
					monster = lc.GetRandomMonsterPrefab();

					if (monster.CompareTag("Pinwheel")) {
						GameObject pinwheelRaw = Instantiate(monster);
						Pinwheel pinwheelOne = pinwheelRaw.GetComponent<Pinwheel>();
						lc.InitialisePinwheel(pinwheelOne);
					} else {
						Vector2 monsterSpawnVector = lc.spawnableVectors[Random.Range (0, lc.spawnableVectors.Count)];

						// Monsters are placed 0.25 units below the tile's world position, then
						// shifted a random amount up to 0.5 units left or right.
						Monster m = (Instantiate (
						 	monster, 
							monsterSpawnVector * lc.scale - new Vector2 (0f, 0.25f), 
							Quaternion.identity
						) as GameObject).GetComponent<Monster>();

						Monster.InitMonster(m, hero, true);
						m.transform.parent = lc.currentLevelContainer.transform;
						CreateEliteChestForMonster (m, monsterSpawnVector);
						lc.spawnableVectors.Remove(monsterSpawnVector);
						totalMonsters += 1;
						Vector3 mLocalPosition = m.transform.position;
						mLocalPosition.x = mLocalPosition.x + Random.Range(-0.5f, 0.5f);
						m.transform.position = mLocalPosition;
						// The first monster takes the room's small key when the room asks for one.
						// The jailed merchant's key then goes to the next monster spawned, or to
						// the first when the room gives no small key.
						if (!smallKeyHasBeenGivenToAMonster && lc.roomToCreate.giveSmallKeyToRandomMonster) {
							lc.GiveSmallKeyToMonster(m);
							smallKeyHasBeenGivenToAMonster = true;
						} else if (needToCreateKeyForJailedMerchant) {
							lc.GiveSmallKeyToMonster(m);
							needToCreateKeyForJailedMerchant = false;
						}
					}

				}
			}
		}
		step += 1;
		break;
	case 8:
		// Step 8 shades wall edges. Each orthogonal floor neighbour that is not a wall gets an
		// edge piece 2 units from the wall centre toward it; wall (4,4) with floor at (4,5) gets
		// one at (12,14), rotated 180.
		foreach (Vector2 wallVector in lc.wallVectors) {
			GameObject fadeToBlack = null;
			GameObject fadeToBlackCorner = null;

			if (!lc.wallVectors.Contains (wallVector + new Vector2(0f, 1f))) {
				if (lc.floorVectors.Contains (wallVector + new Vector2(0f, 1f))) {
					fadeToBlack = (Instantiate (
						lc.fadeToBlackPrefab, 
						wallVector * lc.scale + new Vector2(0f, 2f), 
						Quaternion.identity
					) as GameObject);
					Vector3 fbLocalEulerAngles = fadeToBlack.transform.localEulerAngles;
					fbLocalEulerAngles.z = 180f;
					fadeToBlack.transform.localEulerAngles = fbLocalEulerAngles;
					fadeToBlack.transform.parent = lc.currentLevelContainer.transform;
				}
			}

			// A corner piece needs floor on the diagonal and no wall on that diagonal or on either
			// orthogonal between. Wall (4,4) with floor at (5,5), and no walls at (4,5) or (5,4),
			// gets a corner at (14,14), rotated 270.
			if (!lc.wallVectors.Contains (wallVector + new Vector2(1f, 1f)) && !lc.wallVectors.Contains (wallVector + new Vector2(0f, 1f)) && !lc.wallVectors.Contains (wallVector + new Vector2(1f, 0f))) {
				if (lc.floorVectors.Contains (wallVector + new Vector2(1f, 1f))) {
					fadeToBlackCorner = (Instantiate (
						lc.fadeToBlackCornerPrefab, 
						wallVector * lc.scale + new Vector2(2f, 2f), 
						Quaternion.identity
					) as GameObject);
					Vector3 fbcornerLocalEulerAngles = fadeToBlackCorner.transform.localEulerAngles;
					fbcornerLocalEulerAngles.z = 270f;
					fadeToBlackCorner.transform.localEulerAngles = fbcornerLocalEulerAngles;
					fadeToBlackCorner.transform.parent = lc.currentLevelContainer.transform;
				}
			}

			if (!lc.wallVectors.Contains (wallVector + new Vector2(1f, 0f))) {
				if (lc.floorVectors.Contains (wallVector + new Vector2(1f, 0f))) {
					fadeToBlack = (Instantiate (
						lc.fadeToBlackPrefab, 
						wallVector * lc.scale + new Vector2(2f, 0f), 
						Quaternion.identity
					) as GameObject);
					Vector3 fbLocalEulerAngles = fadeToBlack.transform.localEulerAngles;
					fbLocalEulerAngles.z = 90f;
					fadeToBlack.transform.localEulerAngles = fbLocalEulerAngles;
					fadeToBlack.transform.parent = lc.currentLevelContainer.transform;
				}
			}

			if (!lc.wallVectors.Contains (wallVector + new Vector2(1f, -1f)) && !lc.wallVectors.Contains (wallVector + new Vector2(1f, 0f)) && !lc.wallVectors.Contains (wallVector + new Vector2(0f, -1f))) {
				if (lc.floorVectors.Contains (wallVector + new Vector2(1f, -1f))) {
					fadeToBlackCorner = (Instantiate (
						lc.fadeToBlackCornerPrefab, 
						wallVector * lc.scale + new Vector2(2f, -2f), 
						Quaternion.identity
					) as GameObject);
					Vector3 fbcornerLocalEulerAngles = fadeToBlackCorner.transform.localEulerAngles;
					fbcornerLocalEulerAngles.z = 180f;
					fadeToBlackCorner.transform.localEulerAngles = fbcornerLocalEulerAngles;
					fadeToBlackCorner.transform.parent = lc.currentLevelContainer.transform;
				}
			}

			if (!lc.wallVectors.Contains (wallVector + new Vector2(0f, -1f))) {
				if (lc.floorVectors.Contains (wallVector + new Vector2(0f, -1f))) {
					fadeToBlack = (Instantiate (
						lc.fadeToBlackPrefab, 
						wallVector * lc.scale + new Vector2(0f, -2f), 
						Quaternion.identity
					) as GameObject);
					Vector3 fbLocalEulerAngles = fadeToBlack.transform.localEulerAngles;
					fbLocalEulerAngles.z = 0f;
					fadeToBlack.transform.localEulerAngles = fbLocalEulerAngles;
					fadeToBlack.transform.parent = lc.currentLevelContainer.transform;
				}
			}

			if (!lc.wallVectors.Contains (wallVector + new Vector2(-1f, -1f)) && !lc.wallVectors.Contains (wallVector + new Vector2(0f, -1f)) && !lc.wallVectors.Contains (wallVector + new Vector2(-1f, 0f))) {
				if (lc.floorVectors.Contains (wallVector + new Vector2(-1f, -1f))) {
					fadeToBlackCorner = (Instantiate (
						lc.fadeToBlackCornerPrefab, 
						wallVector * lc.scale + new Vector2(-2f, -2f), 
						Quaternion.identity
					) as GameObject);
					Vector3 fbcornerLocalEulerAngles = fadeToBlackCorner.transform.localEulerAngles;
					fbcornerLocalEulerAngles.z = 90f;
					fadeToBlackCorner.transform.localEulerAngles = fbcornerLocalEulerAngles;
					fadeToBlackCorner.transform.parent = lc.currentLevelContainer.transform;
				}
			}

			if (!lc.wallVectors.Contains (wallVector + new Vector2(-1f, 0f))) {
				if (lc.floorVectors.Contains (wallVector + new Vector2(-1f, 0f))) {
					fadeToBlack = (Instantiate (
						lc.fadeToBlackPrefab, 
						wallVector * lc.scale + new Vector2(-2f, 0f), 
						Quaternion.identity
					) as GameObject);
					Vector3 fbLocalEulerAngles = fadeToBlack.transform.localEulerAngles;
					fbLocalEulerAngles.z = 270f;
					fadeToBlack.transform.localEulerAngles = fbLocalEulerAngles;
					fadeToBlack.transform.parent = lc.currentLevelContainer.transform;
				}
			}

			if (!lc.wallVectors.Contains (wallVector + new Vector2(-1f, 1f)) && !lc.wallVectors.Contains (wallVector + new Vector2(-1f, 0f)) && !lc.wallVectors.Contains (wallVector + new Vector2(0f, 1f))) {
				if (lc.floorVectors.Contains (wallVector + new Vector2(-1f, 1f))) {
					fadeToBlackCorner = (Instantiate (
						lc.fadeToBlackCornerPrefab, 
						wallVector * lc.scale + new Vector2(-2f, 2f), 
						Quaternion.identity
					) as GameObject);
					Vector3 fbcornerLocalEulerAngles = fadeToBlackCorner.transform.localEulerAngles;
					fbcornerLocalEulerAngles.z = 0f;
					fadeToBlackCorner.transform.localEulerAngles = fbcornerLocalEulerAngles;
					fadeToBlackCorner.transform.parent = lc.currentLevelContainer.transform;
				}
			}

		}
		step += 1;
		break;
	case 9:
		// Step 9 places traps and zaeries only when the room has spawnTraps set; the garbage
		// collection at the end runs either way.
		ChallengeManager challengeManager = ChallengeManager.Get();

		if (lc.roomToCreate != null) {
			if (lc.roomToCreate.spawnTraps) {
				GameObject blockTrap = null;
				GameObject trap = null;

				// Distinct rows of passage floor, including a jailed merchant's cell; passage
				// floor at (12,3) to (15,3) gives [3]. Side poison traps avoid these rows.
				List<int> passageRows = new List<int>();
				foreach (Vector2 passageFloorVector in lc.passageFloorVectors) {
					if (!passageRows.Contains((int) passageFloorVector.y)) {
						passageRows.Add((int) passageFloorVector.y);
					}
				}


				bool trapShouldBeCreated = false;

				// Spikes / Poison Traps 
				foreach (Vector2 wallVector in lc.wallVectors) {
					// Walls listed in passageWallVectors get no traps. Every other wall gets up to
					// three trap chances, each with a fresh lc.TrapShouldBeCreated roll:
					// underneath when floor is below, and on its left and right faces when floor
					// is beside.
					if (!lc.passageWallVectors.Contains(wallVector)) {
						trap = null;
						trapShouldBeCreated = lc.TrapShouldBeCreated();
						if (lc.floorVectors.Contains(wallVector + new Vector2(0f, -1f))) {
							if (trapShouldBeCreated || attackOfTheZaeries) {
								// Attack rooms and the spike challenge force blockTrapPrefabs[0],
								// and the acid-trap challenge forces [2]. These choose only the
								// trap type; outside attack rooms a trap still needs the roll.
								if (attackOfTheZaeries || challengeManager.currentChallenge.type == ChallengeType.SpikeChallenge) {
									blockTrap = lc.blockTrapPrefabs[0];
								} else if (challengeManager.currentChallenge.type == ChallengeType.AcidTrapChallenge) {
									blockTrap = lc.blockTrapPrefabs[2];
								} else if (trapShouldBeCreated) {
									blockTrap = lc.GetRandomBlockTrap();
								}

								switch (blockTrap.tag) {
								case "Spikes":
									{
										// Underside spikes hang 1.5 units below the wall centre,
										// rotated 180 and mirrored.
										trap =
											Instantiate(
												blockTrap,
												wallVector * lc.scale + new Vector2(0f, -1.5f),
												Quaternion.identity
											);
										Vector3 trapLE = trap.transform.localEulerAngles;
										trapLE.z = 180;
										trap.transform.localEulerAngles = trapLE;
										Vector3 trapLS = trap.transform.localScale;
										trapLS.x = trapLS.x * -1;
										trap.transform.localScale = trapLS;
										trap.GetComponent<Spikes>().damage = lc.spikeTrapStats.damage;
										break;
									}
								case "PoisonTrap":
									{
										// Poison under a wall is skipped in poisonlessCols
										// columns. The side poison cases below are skipped on
										// passage rows and poisonlessRows instead.
										if (!poisonlessCols.Contains((int)wallVector.x)) {
											trap =
												Instantiate(
													blockTrap,
													wallVector * lc.scale + new Vector2(0f, -1.312637f),
													Quaternion.identity
												);
											trap.GetComponent<PoisonTrap>().damage = lc.poisonTrapStats.damage;
											trap.GetComponent<PoisonTrap>().Init(hero);
										}
										break;
									}
								}

								// trap stays null when a poison placement was skipped, so nothing
								// is parented.
								if (trap != null) {
									trap.transform.parent = lc.currentLevelContainer.transform;
								}
							}
						}

						trapShouldBeCreated = lc.TrapShouldBeCreated();

						if (lc.floorVectors.Contains(wallVector + new Vector2(-1f, 0f))) {
							if (trapShouldBeCreated || attackOfTheZaeries) {
								if (attackOfTheZaeries || challengeManager.currentChallenge.type == ChallengeType.SpikeChallenge) {
									blockTrap = lc.blockTrapPrefabs[0];
								} else if (challengeManager.currentChallenge.type == ChallengeType.AcidTrapChallenge) {
									blockTrap = lc.blockTrapPrefabs[2];
								} else if (trapShouldBeCreated) {
									blockTrap = lc.GetRandomBlockTrap();
								}

								switch (blockTrap.tag) {
								case "Spikes":
									{
										// Spikes on the left face sit 1.5 units left of the wall
										// centre, rotated 90, mirrored and marked facingWest.
										trap =
											Instantiate(
												blockTrap,
												wallVector * lc.scale + new Vector2(-1.5f, 0f),
												Quaternion.identity
											);
										Vector3 trapLE = trap.transform.localEulerAngles;
										trapLE.z = 90;
										trap.transform.localEulerAngles = trapLE;
										Vector3 trapLS = trap.transform.localScale;
										trapLS.x = trapLS.x * -1;
										trap.transform.localScale = trapLS;
										spikes = trap.GetComponent<Spikes>();
										spikes.damage = lc.spikeTrapStats.damage;
										spikes.facingWest = true;
										break;
									}
								case "PoisonTrap":
									{
										if (!passageRows.Contains((int) wallVector.y) && !poisonlessRows.Contains((int) wallVector.y)) {
											trap =
												Instantiate(
													blockTrap,
													wallVector * lc.scale + new Vector2(-1.312637f, 0f),
													Quaternion.identity
												);
											Vector3 trapLE = trap.transform.localEulerAngles;
											trapLE.z = 270f;
											trap.transform.localEulerAngles = trapLE;
											trap.GetComponent<PoisonTrap>().damage = lc.poisonTrapStats.damage;
											trap.GetComponent<PoisonTrap>().Init(hero);
										}
										break;
									}
								}

								if (trap != null) {
									trap.transform.parent = lc.currentLevelContainer.transform;
								}
							}
						}

						trapShouldBeCreated = lc.TrapShouldBeCreated();

						if (lc.floorVectors.Contains(wallVector + new Vector2(1f, 0f))) {
							if (trapShouldBeCreated || attackOfTheZaeries) {
								if (attackOfTheZaeries || challengeManager.currentChallenge.type == ChallengeType.SpikeChallenge) {
									blockTrap = lc.blockTrapPrefabs[0];
								} else if (challengeManager.currentChallenge.type == ChallengeType.AcidTrapChallenge) {
									blockTrap = lc.blockTrapPrefabs[2];
								} else if (trapShouldBeCreated) {
									blockTrap = lc.GetRandomBlockTrap();
								}

								switch (blockTrap.tag) {
								case "Spikes":
									{
										trap =
											Instantiate(
												blockTrap,
												wallVector * lc.scale + new Vector2(1.5f, 0f),
												Quaternion.identity
											);
										Vector3 trapLE = trap.transform.localEulerAngles;
										trapLE.z = 270f;
										trap.transform.localEulerAngles = trapLE;
										spikes = trap.GetComponent<Spikes>();
										spikes.damage = lc.spikeTrapStats.damage;
										spikes.facingEast = true;
										break;
									}
								case "PoisonTrap":
									{
										if (!passageRows.Contains((int) wallVector.y) && !poisonlessRows.Contains((int) wallVector.y)) {
											trap =
												Instantiate(
													blockTrap,
													wallVector * lc.scale + new Vector2(1.312637f, 0f),
													Quaternion.identity
												);
											Vector3 trapLE = trap.transform.localEulerAngles;
											trapLE.z = 90f;
											trap.transform.localEulerAngles = trapLE;
											trap.GetComponent<PoisonTrap>().damage = lc.poisonTrapStats.damage;
											trap.GetComponent<PoisonTrap>().Init(hero);
										}
										break;
									}
								}

								if (trap != null) {
									trap.transform.parent = lc.currentLevelContainer.transform;
								}
							}
						}

						// Attack rooms also get spikes on every wall top with floor above it,
						// without any roll.
						if (attackOfTheZaeries) {
							if (lc.floorVectors.Contains(wallVector + new Vector2(0f, 1f))) {
								blockTrap = lc.blockTrapPrefabs[0];
								trap =
									Instantiate(
										blockTrap,
										wallVector * lc.scale + new Vector2(0f, 1.5f),
										Quaternion.identity
									);
								Vector3 trapLE = trap.transform.localEulerAngles;
								trapLE.z = 0;
								trap.transform.localEulerAngles = trapLE;
								Vector3 trapLS = trap.transform.localScale;
								trapLS.x = trapLS.x * 1;
								trap.transform.localScale = trapLS;
								trap.GetComponent<Spikes>().damage = lc.spikeTrapStats.damage;
								trap.transform.parent = lc.currentLevelContainer.transform;
							}
						}
					}
				}

				// Zaeries
				{
					Monster z = null;

					// PrefabEnabler can veto the ordinary zaeries even when the room allows them.
					if (!PrefabEnabler.Get().allowZaeries) {
						spawnZaeries = false;
					}

					// Zaeries may appear on floor tiles whose tile below is not a wall, each
					// subject to lc.WeShouldSpawnAZaerie.
					if (spawnZaeries) {
						foreach (Vector2 fv in lc.floorVectors) {
							if (!lc.wallVectors.Contains(fv - new Vector2(0f, 1f))) {
								if (lc.WeShouldSpawnAZaerie()) {
									z = 
										Instantiate(
											lc.zaeriePrefab,
											fv * lc.scale,
											Quaternion.identity
										).GetComponent<Monster>();
									z.transform.parent = lc.currentLevelContainer.transform;
									Monster.InitMonster(z.GetComponent<Monster>(), hero, true);
								}
							}
						}
					}

					// In attack rooms, each floor tile whose tile below is not a wall gets a
					// zaerie with a 30% chance, and one random zaerie from these receives the
					// room's small key.
					if (attackOfTheZaeries) {
						List<Monster> ms = new List<Monster>();
						bool zaerieHasBeenCreated = false;
						int zaerieCount = 0;
						int zaerieLimit = 30;
						foreach (Vector2 floorVector in lc.floorVectors) {
							if (zaerieHasBeenCreated && zaerieCount >= zaerieLimit) {
								break;
							}
							if (!lc.wallVectors.Contains(floorVector - new Vector2(0f, 1f))) {
								if (Random.Range(0f, 1f) <= 0.3f) {
									z = 
										Instantiate(
											lc.zaeriePrefab,
											floorVector * lc.scale,
											Quaternion.identity
										).GetComponent<Monster>();
									ms.Add(z);
									z.transform.parent = lc.currentLevelContainer.transform;
									Monster.InitMonster(z.GetComponent<Monster>(), hero, true);

									if (zaerieHasBeenCreated) {
										zaerieCount += 1;
									}
								}
							}
						}

						Monster randomMonster = ms[Random.Range(0, ms.Count)];
						lc.GiveSmallKeyToMonster(randomMonster);
					}
				}
			}
		}

		// Forces a full garbage collection each time step 9 runs, while the loading bar is still
		// showing; it is hidden at step 10.
		System.GC.Collect();

		step += 1;
		break;
	// Step 10 counts the room in lc.roomsCreated only now. The count checks in steps 0, 3 and 7 of
	// the next room read that list.
	case 10:
		// FINISHED!!!
		lc.roomsCreated.Add(lc.currentLevelContainer.GetComponent<LevelCreatorRoom>());
		lc.roomToCreate.transform.parent = transform;

		// The old room is emptied before the heroes are moved onto the arrival passage.
		lc.EmptyAnOldRoomIfNeeded();
		if (lc.passageHeroIsEntering != null) {
			lc.PositionHeroOnPassage();
		}

		// Jazza's Init runs only after walls, tiles and traps exist.
		if (jazza != null) {
			jazza.Init(hero);
		}

		lc.UpdateRoomNameGUI();

		string roomNameText = hero.ui.roomName.GetComponent<GUIText>().text;

		// The Home room writes no combat-log entry. Other rooms add a blank line and the localised
		// entry string with %ROOM_NAME% replaced by the room name.
		if (roomNameText != "Home") {
			CombatLog cl = hero.ui.combatLog;
			cl.AddEntry(string.Empty);
			string combatLogString = LanguageManager.GetString("Room_YouEnteredRoomName").Replace("%ROOM_NAME%", roomNameText);
			cl.AddEntryWithTextures(combatLogString, cl.wallTexture, cl.heroTexture, cl.wallTexture);
		}
		Debug.Log("Entered " + roomNameText + ".");

		// Undoes the kinematic hold set in step 2, so physics moves the heroes again.
		foreach (Hero hero in hero.ui.gameInfo.heroes) {
			hero.GetComponent<Rigidbody2D>().isKinematic = false;
		}

		// Invoke hides the loading bar after 0.1 seconds.
		hero.ui.loadingBar.Invoke("Hide", 0.1f);
		hero.ui.cameraContainer.enabled = true;

		if (newChallengeKeeper != null) {
			Vector3 cl = newChallengeKeeper.transform.localScale;
			cl.x = 1;
			newChallengeKeeper.transform.localScale = cl;
		}

		Challenge newChallenge = ChallengeManager.Get ().currentChallenge;

		if (newChallenge.type == ChallengeType.DoubleSpeedChallenge) {
			TimeScaleHelper.SetTimeScale(1f);
		}

		if (newChallenge.type != ChallengeType.Ordinary) {
			// The room number counts this room, which is now in roomsCreated. With 0 rooms cleared
			// before and 3 built, it is 1, and room 2 is recorded as reached if that beats the
			// stored value.
			int roomNumber = hero.levelCreator.roomsClearedInPreviousGame + hero.levelCreator.roomsCreated.Count - 2;
			bool shouldSaveChallengeModeToDisk = false;

			if (roomNumber + 1 > newChallenge.highestRoomReached) {
				shouldSaveChallengeModeToDisk = true;	
			}
			if (newChallenge.highestRoomReached < roomNumber + 1) {
				newChallenge.highestRoomReached = roomNumber + 1;
			}

			// The first time room 20 is reached with timeAchieved below 1, it stores the timestamp
			// for the current time and forces a save.
			if (newChallenge.timeAchieved < 1f && newChallenge.highestRoomReached == 20) {
				ChallengeManager.Get().currentChallenge.timeAchieved = LocalAchievementManager.GetUnixTimestampFromDateTime(System.DateTime.Now);
				shouldSaveChallengeModeToDisk = true;
			}

			if (shouldSaveChallengeModeToDisk) {
				ChallengeManager.Get().SaveToDisk(hero);
			}
		}

		RoomCreator.UpdateChallengeInfo(hero);

		// Shows the challenge as complete and sizes its background to the negative text width plus
		// 20 pixels; a 180-pixel text gives -200.
		if (newChallenge.highestRoomReached >= 20) {
			GUIText gc = hero.ui.challengeInfo.GetComponent<GUIText>();
			gc.text = newChallenge.title + ": <color=" + Coin.fontColor + ">" + LanguageManager.GetString("Room_Complete") + "</color>";
			GUITexture gcBg = hero.ui.challengeInfo.GetComponent<RoomNumber>().GetBackground();
			Rect gcBgRect = gcBg.pixelInset;
			gcBgRect.width = -1 * (gc.GetScreenRect().width + 20);
			gcBg.pixelInset = gcBgRect;
		}

		// Time scale is reset to 1 after every room, whatever the challenge.
		TimeScaleHelper.SetTimeScale(1f);

		lc.FinishCreatingRoomAndReveal();

		hero.ui.loadingBar.roomCreator = null;
		// Unity removes the component at the end of the frame; no later step runs and this
		// instance builds no further room.
		Destroy(GetComponent<RoomCreator>());
		break;
		}
	}

	/// <summary>
	/// Places a chest locked by an elite monster on the monster's tile, lowered half a tile, and
	/// stores it in monster.eliteChest. Non-elite monsters get nothing, and so does every monster
	/// when final punishments forbid chests.
	/// </summary>
	public void CreateEliteChestForMonster(Monster monster, Vector2 spawnableVector) {
		if (monster.isElite && !hero.ui.punisher.finalPunishments.NoTreasureChests()) {
			Vector3 tcSpawn = 
				(Vector3) spawnableVector * lc.scale - 
				new Vector3(0f, 1.5f, 0f);

			GameObject tcRaw =
				Instantiate(
					lc.prefabMaster.treasureChest,
					tcSpawn,
					Quaternion.identity
				);
			TreasureChest tc = 
				tcRaw.GetComponent<TreasureChest>();
			tc.transform.parent = 
				lc.currentLevelContainer.transform;
			tc.lockedByElite = true;
			monster.eliteChest = tc;
			tc.Init(hero);
		}
	}

	/// <summary>
	/// Freezes every hero's rigidbody, zeroes its velocity and puts all heroes on heroVector, 0.25
	/// units down. The camera container then moves to the field hero, since the loop variable is
	/// out of scope after the loop. Step 10 makes the heroes non-kinematic again.
	/// </summary>
	private void PlaceHeroesOnHeroVector() {
		foreach (Hero hero in hero.ui.gameInfo.heroes) {
			hero.thisRigidbody2D.isKinematic = true;
			hero.thisRigidbody2D.velocity = Vector2.zero;
			hero.transform.position = heroVector * lc.scale - new Vector2(0f, 0.25f);
		}
		hero.ui.cameraContainer.transform.position = hero.transform.position;
	}

	/// <summary>
	/// Does nothing in Ordinary mode. Otherwise it shows the challenge title, gives its background
	/// a negative width of text width plus 20 pixels (180 gives -200), and moves the challenge line
	/// to y -19 with its background at -10. The room name goes to y -52 with its background at -43,
	/// and the challenge panel is activated if it is hidden.
	/// </summary>
	public static void UpdateChallengeInfo(Hero hero) {
		if (ChallengeManager.Get().currentChallenge.type != ChallengeType.Ordinary) {
			ChallengeManager.CreateChallengeModeIsActiveObjectIfNotExists();
			RoomNumber challengeModeRoomNumber = hero.ui.challengeInfo.GetComponent<RoomNumber>();
			GUIText challengeModeGUIText = hero.ui.challengeInfo.GetComponent<GUIText>();
			challengeModeGUIText.text = ChallengeManager.Get().currentChallenge.title;
			Rect challengeModeBgRect = challengeModeRoomNumber.GetBackground().pixelInset;
			Rect challengeModeScreenRect = challengeModeGUIText.GetScreenRect();
			challengeModeBgRect.width = -1 * (challengeModeScreenRect.width + 20);
			challengeModeRoomNumber.GetBackground().pixelInset = challengeModeBgRect;

			Vector2 challengeOffset = challengeModeGUIText.pixelOffset;
			challengeOffset.y = -19;
			challengeModeGUIText.pixelOffset = challengeOffset;

			Rect challengeBGRect = challengeModeRoomNumber.GetBackground().pixelInset;
			challengeBGRect.y = -10;
			challengeModeRoomNumber.GetBackground().pixelInset = challengeBGRect;

			GUIText roomName = hero.ui.roomName.GetComponent<GUIText>();
			Vector2 roomNamePixelOffset = roomName.pixelOffset;
			roomNamePixelOffset.y = -52f;
			roomName.pixelOffset = roomNamePixelOffset;

			RoomNumber roomNum = hero.ui.roomName.GetComponent<RoomNumber>();
			Rect backGroundRect = roomNum.GetBackground().pixelInset;
			backGroundRect.y = -43;
			roomNum.GetBackground().pixelInset = backGroundRect;
			if (!hero.ui.challengeInfo.gameObject.activeSelf) {
				hero.ui.challengeInfo.gameObject.SetActive(true);
			}
		}
	}
}
