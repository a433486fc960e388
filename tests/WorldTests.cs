/*
 * Tests of the dungeon world: start-up globals and prefs, room generation, travel between rooms,
 * enemy level-ups and elites, and the interactive objects in a room. Helpers assemble prefabs
 * through Rig. RoomPrefabs must hand the level creator its prefabs and first room before time
 * advances, because the RoomCreator appears only after a short delay. Time then moves through
 * EngineHost.RunFor, or RunLogged, which captures the console so a test can fail on any logged
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	[Fact]
	public void J3_DungeonStartSetsGlobalsWritesDefaultsAndCreatesTheRoomLater()
	{
		Hero hero = Rig.BuildDungeon();
		LevelCreator lc = hero.levelCreator;

		Assert.Same(lc, LevelCreator.Global);
		Assert.Same(hero.ui.gameInfo, GameInfo.global);
		Assert.Same(hero.ui, MyUI.GetUI());
		Assert.Same(hero.ui.prefabMaster, PrefabMaster.GetPrefabMaster());
		Assert.NotNull(Game.Global);
		Assert.NotNull(GameSaver.global);
		Assert.Equal(24, ChallengeManager.Get().challenges.Count);
		Assert.Equal(new List<Hero> { hero }, hero.ui.gameInfo.heroes);
		Assert.Equal(1, lc.numberOfTimesEnemiesHaveLevelledUp);
		Assert.Equal(1, PlayerPrefs.GetInt("enableMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("AutoEquipBetterLoot"));
		// The decal limit is 50 per notch: the default 8 notches give 400, and 3 give 150 below.
		Assert.Equal(8, PlayerPrefs.GetInt("DecalLimitNotches"));
		Assert.Equal(400, lc.decalLimit);

		// The RoomCreator appears only after the start delay, between 0.28 and 0.31 seconds in.
		EngineHost.RunFor(0.28f);
		Assert.Null(lc.GetComponent<RoomCreator>());
		EngineHost.RunFor(0.03f);
		Assert.NotNull(lc.GetComponent<RoomCreator>());

		// The defaults were saved; the one-time decal default never overrides the player's choice.
		Restart();
		// This pref was written at the first start and is still on disk after the restart.
		Assert.Equal(1, PlayerPrefs.GetInt("Hero0_AllowVibration"));
		// A saved choice is kept; the default is not written over it.
		PlayerPrefs.SetInt("DecalLimitNotches", 3);
		Assert.Equal(150, Rig.BuildDungeon().levelCreator.decalLimit);
	}

	[Fact]
	public void J6_RoomGenerationLaysConsistentCellsAndRevealsTheRoom()
	{
		Hero hero = Rig.BuildDungeon();
		LevelCreator lc = hero.levelCreator;
		LevelCreatorRoom room = RoomPrefabs(lc);
		string log = RunLogged(0.6f);

		Assert.False(log.Contains("Exception"), log);
		Assert.Equal(new List<LevelCreatorRoom> { room }, lc.roomsCreated);
		Assert.Same(room.gameObject, lc.currentLevelContainer);
		Assert.Equal(LevelCreatorState.Idle, lc.state);
		Assert.Null(lc.GetComponent<RoomCreator>());
		Assert.NotEmpty(lc.floorVectors);
		// No floor cell appears twice.
		Assert.Equal(lc.floorVectors.Count, new HashSet<Vector2>(lc.floorVectors).Count);
		// Every wall cell lies off the floor and touches a floor cell, diagonals included.
		foreach (Vector2 w in lc.wallVectors)
		{
			Assert.DoesNotContain(w, lc.floorVectors);
			Assert.Contains(lc.floorVectors, f => Mathf.Abs(f.x - w.x) <= 1 && Mathf.Abs(f.y - w.y) <= 1);
		}
		// All eight neighbours of each floor cell are floor or wall, so walls fully enclose the
		// floor.
		foreach (Vector2 f in lc.floorVectors)
			for (int x = -1; x <= 1; x++)
				for (int y = -1; y <= 1; y++)
					Assert.True(lc.floorVectors.Contains(f + new Vector2(x, y)) || lc.wallVectors.Contains(f + new Vector2(x, y)));
		// A spawnable cell is floor with no floor directly below it. Since the floor is enclosed,
		// that cell below is always a wall to stand on.
		foreach (Vector2 s in lc.spawnableVectors)
		{
			Assert.Contains(s, lc.floorVectors);
			Assert.DoesNotContain(s + new Vector2(0f, -1f), lc.floorVectors);
		}
		// Each wall cell gets exactly one WallBlock.
		Assert.Equal(lc.wallVectors.Count, room.GetComponentsInChildren<WallBlock>().Length);
		Assert.Single(room.passages);
		Assert.NotNull(room.passages[0].fadeToBlack);
		// The first room's one required passage gives it a single exit, and its name "Forest" is
		// shown on entry.
		Assert.Equal("Forest", hero.ui.roomName.GetComponent<GUIText>().text);
	}

	[Fact]
	public void J7_PassagesLeadToANewRoomAndBackToTheOldOne()
	{
		Hero hero = Rig.BuildDungeon();
		LevelCreator lc = hero.levelCreator;
		LevelCreatorRoom first = RoomPrefabs(lc);
		EngineHost.RunFor(0.6f);
		LevelCreatorPassage exit = first.passages[0];

		// Walking into the exit's fade starts building the next room from the forest prefab.
		exit.fadeToBlack.OnTriggerEnter2D(hero.GetComponent<Collider2D>());
		Assert.Equal(LevelCreatorState.CreatingLevel, lc.state);
		string log = RunLogged(1.5f);
		Assert.False(log.Contains("Exception"), log);
		Assert.Equal(2, lc.roomsCreated.Count);
		LevelCreatorRoom second = lc.roomsCreated[1];
		Assert.Same(second.gameObject, lc.currentLevelContainer);
		Assert.False(first.gameObject.activeSelf);
		LevelCreatorPassage back = second.passages.Find(p => p.side == LevelCreatorPassageSide.Left);
		// The new room's left passage is built as the sister of the passage used to leave.
		Assert.Same(exit, back.sisterPassage);
		Assert.Same(second.gameObject, exit.nextLevelContainer);
		Assert.Equal(LevelCreatorState.Idle, lc.state);

		// Going back reuses the first room and builds nothing new, so two rooms are still
		// recorded.
		back.fadeToBlack.OnTriggerEnter2D(hero.GetComponent<Collider2D>());
		log = RunLogged(1f);
		Assert.False(log.Contains("Exception"), log);
		Assert.Same(first.gameObject, lc.currentLevelContainer);
		Assert.False(second.gameObject.activeSelf);
		Assert.Equal(2, lc.roomsCreated.Count);
		// The hero stands at the exit's spawn point, scaled and lowered by 0.25, facing left.
		Assert.Equal((Vector3)(exit.heroSpawnVector * lc.scale) - new Vector3(0f, 0.25f), hero.transform.position);
		Assert.Equal(-1f, hero.transform.localScale.x);
	}

	[Fact]
	public void J8_EnemiesLevelUpAndRoomsFromTheThirdOnHoldElites()
	{
		Hero hero = Rig.BuildDungeon();
		LevelCreator lc = hero.levelCreator;
		// From 10 health and 4 damage, one level-up gives 11 and 5.
		MonsterStats archer = MonsterStats.Set(10, 4);
		lc.archerStats = archer;
		lc.roomsClearedInPreviousGame = 2;
		lc.LevelUpEnemyStats();
		Assert.Equal(2, lc.numberOfTimesEnemiesHaveLevelledUp);
		Assert.Equal(11, archer.health);
		Assert.Equal(5, archer.damage);
		Assert.True(lc.needToSayThatEnemiesAreStronger);

		GameObject prefab = ArcherPrefab().gameObject;
		// Fifty archers in the second room include no elite.
		List<Monster> secondRoom = Spawn(prefab, hero, 50);
		Assert.All(secondRoom, m => Assert.False(m.isElite));
		Assert.All(secondRoom, m => Assert.Equal((11, 11, 5), (m.health, m.maxHealth, m.baseDamage)));

		// From the third room on, some of the fifty spawns are elites, with 99 health and 10
		// damage against 11 and 5. Each elite also shows its health bar.
		lc.roomsClearedInPreviousGame = 3;
		List<Monster> thirdRoom = Spawn(prefab, hero, 50);
		List<Monster> elites = thirdRoom.FindAll(m => m.isElite);
		Assert.InRange(elites.Count, 1, 15);
		Assert.All(elites, m => Assert.Equal((99, 99, 10), (m.health, m.maxHealth, m.baseDamage)));
		Assert.All(elites, m => Assert.True(m.eliteHealthBar.gameObject.activeSelf));
		Assert.All(thirdRoom.FindAll(m => !m.isElite), m => Assert.Equal((11, 5), (m.maxHealth, m.baseDamage)));
	}

	/// <summary>
	/// Instantiates the prefab count times and initialises each monster for this hero.
	/// </summary>
	static List<Monster> Spawn(GameObject prefab, Hero hero, int count)
	{
		List<Monster> monsters = new List<Monster>();
		for (int i = 0; i < count; i++)
		{
			Monster monster = UnityEngine.Object.Instantiate(prefab).GetComponent<Monster>();
			Monster.InitMonster(monster, hero, true);
			monsters.Add(monster);
		}
		return monsters;
	}

	[Fact]
	public void J9_KeysUnlockBlocksWaypointsCarryElevatorsRideAndSoulsOpenTheDoor()
	{
		Hero hero = Rig.BuildDungeon();
		LevelCreator lc = hero.levelCreator;
		LevelCreatorRoom room = RoomPrefabs(lc);
		EngineHost.RunFor(0.6f);
		Collider2D heroCollider = hero.GetComponent<Collider2D>();

		// A key picked up opens a locked block when the hero presses Interact at it; a second
		// block without a key stays shut.
		SmallKey key = Place<SmallKey>(Rig.Prefab<SmallKey>("SmallKey"));
		key.pickupSparklesPrefab = Rig.Prefab<SmallKeyPickupSparkles>("SmallKeyPickupSparkles").gameObject;
		key.Init(hero);
		key.OnTriggerEnter2D(heroCollider);
		Assert.Equal(1, hero.smallKeys);
		Assert.Equal("1", hero.ui.collectablesText.smallKeyText.text);
		LockedBlockTrigger block = Place<LockedBlockTrigger>(LockedBlock());
		Vector3 shut = block.transform.parent.position;
		hero.OnTriggerEnter2D(block.GetComponent<Collider2D>());
		Assert.True(hero.interactionText.gameObject.activeSelf);
		// Interact at the block spends the key and disables its trigger, so the block cannot be
		// used twice.
		Press(KeyCode.E);
		Assert.Equal(0, hero.smallKeys);
		Assert.False(block.GetComponent<Collider2D>().enabled);
		LockedBlockTrigger second = Place<LockedBlockTrigger>(LockedBlock());
		hero.OnTriggerEnter2D(second.GetComponent<Collider2D>());
		// With no key left, Interact does nothing at the second block.
		Press(KeyCode.E);
		Assert.True(second.GetComponent<Collider2D>().enabled);
		string log = RunLogged(1.5f);
		// The opened block's door has risen 2.66 units; the other has not moved.
		Assert.Equal(shut.y + 2.66f, block.transform.parent.position.y, 3);
		Assert.Equal(shut.y, second.transform.parent.position.y, 3);

		// A waypoint the hero reaches becomes the far end of the pair; Interact there takes the
		// hero to the first waypoint, which an earlier room holds.
		Waypoint prefab = Rig.Prefab<Waypoint>("Waypoint");
		prefab.gameObject.AddComponent<BoxCollider2D>();
		Waypoint waypoint = Place<Waypoint>(prefab);
		Waypoint first = Place<Waypoint>(prefab);
		first.heroSpawnVector = new Vector2(4f, 3f);
		// The earlier room is inactive like a room the hero has left, and it is set as the
		// waypoint pair's first end.
		LevelCreatorRoom earlier = Room(new GameObject("Earlier").AddComponent<LevelCreatorRoom>(), "Earlier");
		earlier.gameObject.SetActive(false);
		hero.ui.waypointManager.waypointA = first;
		hero.ui.waypointManager.roomA = earlier;
		log += RunLogged(0.1f);
		// Reaching a waypoint makes it the far end of the pair, in the room the hero is in.
		waypoint.OnTriggerEnter2D(heroCollider);
		Assert.Same(waypoint, hero.ui.waypointManager.waypointB);
		Assert.Same(room, hero.ui.waypointManager.roomB);
		hero.OnTriggerEnter2D(waypoint.GetComponent<Collider2D>());
		Press(KeyCode.E);
		Assert.True(hero.isWaypointing);
		Assert.Equal(LevelCreatorState.CreatingLevel, lc.state);
		log += RunLogged(2f);
		Assert.Same(earlier.gameObject, lc.currentLevelContainer);
		Assert.False(room.gameObject.activeSelf);
		// The hero arrives at the first waypoint's spawn point, scaled and lowered by 0.25, as
		// with passages.
		Assert.Equal((Vector3)(first.heroSpawnVector * lc.scale) - new Vector3(0f, 0.25f), hero.transform.position);
		Assert.False(hero.isWaypointing);

		// The elevator carries the hero 54 units down and opens its bottom door.
		Elevator elevator = Place<Elevator>(ElevatorPrefab());
		elevator.topDoor.InitOpen();
		elevator.bottomDoor.InitClosed();
		Vector3 top = elevator.transform.position;
		hero.OnTriggerEnter2D(elevator.buttonPanel.GetComponent<Collider2D>());
		Press(KeyCode.E);
		// While riding, the hero is parented to the elevator so it moves with it; on arrival the
		// hero is unparented again.
		Assert.Same(elevator.transform, hero.transform.parent);
		log += RunLogged(4f);
		Assert.Equal(top.y - 54f, elevator.transform.position.y, 3);
		Assert.False(elevator.isUp);
		Assert.True(elevator.bottomDoor.isOpen);
		Assert.Null(hero.transform.parent);

		// The old man takes the hero's souls, then sends them into the keyhole and the door opens.
		OldMan1 oldMan = Place<OldMan1>(OldManPrefab());
		oldMan.Init(hero);
		CollectSouls collect = oldMan.conversation.GetComponent<CollectSouls>();
		Vector3 door = oldMan.door.transform.parent.position;
		// The first event takes all ten souls, which is not yet the twenty the door needs.
		hero.souls = hero.maxSouls = 10;
		collect.ExecuteEvent(hero);
		log += RunLogged(2f);
		Assert.Equal(0, hero.souls);
		Assert.Equal(10, collect.soulsTransferred);
		Assert.Equal(20, oldMan.soulsRequiredToOpenDoor);
		// The second event, with no souls left to take, sends the collected souls into the
		// keyhole; the door then opens.
		collect.ExecuteEvent(hero);
		log += RunLogged(6f);
		Assert.False(oldMan.keyholeSoul.activeSelf);
		Assert.Equal(door.y + 2.66f, oldMan.door.transform.parent.position.y, 3);
		Assert.False(log.Contains("Exception"), log);
	}

	/// <summary>
	/// Instantiates the whole prefab object and returns the first T on it or its children. The lock
	/// trigger sits on a child of the block.
	/// </summary>
	static T Place<T>(Component prefab) where T : Component
	{
		return UnityEngine.Object.Instantiate(prefab.gameObject).GetComponentInChildren<T>();
	}

	/// <summary>
	/// A locked block: the door, and under it the trigger that takes the key.
	/// </summary>
	static Transform LockedBlock()
	{
		Transform block = Rig.Prefab<Transform>("LockedBlock");
		LockedBlockTrigger trigger = Rig.Prefab<LockedBlockTrigger>("LockedBlockTrigger");
		trigger.gameObject.AddComponent<BoxCollider2D>();
		trigger.transform.parent = block;
		// The trigger starts disabled, so the test moves it only through the hero's trigger and
		// Interact calls.
		trigger.enabled = false;
		// Four 0.3 s phases make 1.2 s, which the 1.5 s run in J9 covers even if they run one
		// after another.
		trigger.duration0 = trigger.duration1 = trigger.duration2 = trigger.duration3 = 0.3f;
		return block;
	}

	static Elevator ElevatorPrefab()
	{
		Elevator elevator = Rig.Prefab<Elevator>("Elevator");
		// The elevator starts at the top. Its doors and button panel are parented to it so they
		// move with it.
		elevator.isUp = true;
		elevator.topDoor = Rig.Prefab<ElevatorDoor>("TopDoor");
		elevator.bottomDoor = Rig.Prefab<ElevatorDoor>("BottomDoor");
		elevator.buttonPanel = Rig.Prefab<ElevatorButtonPanel>("ElevatorButtonPanel");
		elevator.buttonPanel.elevator = elevator;
		elevator.buttonPanel.gameObject.AddComponent<BoxCollider2D>();
		elevator.buttonPanel.gameObject.AddComponent<AudioSource>();
		elevator.buttonPanel.enabled = false;
		foreach (Component part in new Component[] { elevator.topDoor, elevator.bottomDoor, elevator.buttonPanel })
			part.transform.parent = elevator.transform;
		return elevator;
	}

	/// <summary>
	/// The old man by the soul door: his conversation with the soul-collecting event, and the door.
	/// </summary>
	static OldMan1 OldManPrefab()
	{
		OldMan1 oldMan = Rig.Prefab<OldMan1>("OldMan1");
		// The flip behaviour starts disabled, so only the face-the-hero behaviour turns him.
		Rig.Add<ObjectIsFlipping>(oldMan).enabled = false;
		Rig.Add<ObjectAlwaysFacesHero>(oldMan);
		oldMan.conversation = Rig.Prefab<Conversation>("Conversation", false);
		oldMan.conversation.speechBubblePrefab = Rig.Prefab<UnityEngine.UI.Text>("SpeechBubble").gameObject;
		oldMan.conversation.gameObject.AddComponent<CircleCollider2D>();
		oldMan.conversation.transform.parent = oldMan.transform;
		CollectSouls collect = Rig.Add<CollectSouls>(oldMan.conversation);
		collect.oldMan = oldMan;
		collect.soulPrefab = Rig.Prefab<SoulForOldMan>("SoulForOldMan").gameObject;
		collect.soulPrefab.AddComponent<Rigidbody2D>();
		Transform door = LockedBlock();
		door.parent = oldMan.transform;
		// The door's trigger is the one LockedBlockTrigger under the block. The true flag also
		// searches inactive objects.
		oldMan.door = door.GetComponentsInChildren<LockedBlockTrigger>(true)[0];
		return oldMan;
	}

	/// <summary>
	/// An archer as its prefab holds it: the monster, its stun state and its elite health bar.
	/// </summary>
	static Monster ArcherPrefab()
	{
		Monster monster = Rig.Prefab<Monster>("Archer");
		monster.monsterType = MonsterType.Archer;
		monster.monsterIsStunned = Rig.Add<MonsterIsStunned>(monster);
		monster.monsterIsStunned.monster = monster;
		monster.monsterIsStunned.enabled = false;
		monster.eliteHealthBar = Rig.Prefab<CreatureHealthBar>("EliteHealthBar");
		monster.eliteHealthBar.transform.parent = monster.transform;
		// The health bar stays hidden until the monster becomes an elite.
		monster.eliteHealthBar.gameObject.SetActive(false);
		Archer archer = Rig.Add<Archer>(monster);
		archer.monster = monster;
		return monster;
	}

	/// <summary>
	/// The prefabs a dungeon scene gives the level creator, the first room it holds (one exit to
	/// the right) and the forest room that follows it (a way back and a way on).
	/// </summary>
	static LevelCreatorRoom RoomPrefabs(LevelCreator lc)
	{
		WallBlock wall = Rig.Prefab<WallBlock>("WallBlock");
		wall.gameObject.AddComponent<SpriteRenderer>();
		// The wall gets five box colliders in its list.
		for (int i = 0; i < 5; i++) wall.boxColliders.Add(wall.gameObject.AddComponent<BoxCollider2D>());
		lc.wallPrefab = wall.gameObject;
		lc.backgroundRoomTilePrefab = Rig.Prefab<SpriteRenderer>("BackgroundTile").gameObject;
		lc.fadeToBlackPrefab = Rig.Prefab<SpriteRenderer>("FadeToBlack").gameObject;
		lc.fadeToBlackCornerPrefab = Rig.Prefab<SpriteRenderer>("FadeToBlackCorner").gameObject;
		PassageFadeToBlack pftb = Rig.Prefab<PassageFadeToBlack>("PassageFadeToBlack");
		pftb.gameObject.AddComponent<BoxCollider2D>();
		lc.passageFadeToBlackPrefab = pftb.gameObject;
		// The level creator loads this prefab by its Resources path.
		Resources.AddAsset("Prefabs/InvisibleCoinWall", Rig.Prefab<InvisibleCoinWall>("InvisibleCoinWall").gameObject);

		LevelCreatorPassage right = Rig.Prefab<LevelCreatorPassage>("Passage Right", false);
		right.gameObject.tag = "Passage";
		right.side = LevelCreatorPassageSide.Right;
		LevelCreatorPassage back = Rig.Prefab<LevelCreatorPassage>("Passage Left", false);
		back.gameObject.tag = "Passage";
		back.side = LevelCreatorPassageSide.Left;
		// This marks the left passage as a way back, so J7 finds it linked to the passage it came
		// through.
		back.createSisterPassageFromPreviousRoom = true;
		LevelCreatorRoom forest = Room(Rig.Prefab<LevelCreatorRoom>("LevelCreatorRoom Forest"), "", back.gameObject, right.gameObject);
		// The next room is loaded from this Resources path.
		Resources.AddAsset("Prefabs/LevelCreator/Forest/LevelCreatorRoom Forest", forest.gameObject);

		GameObject first = new GameObject("LevelCreatorRoom Start");
		// The start room is kept inactive, like a prefab, until the level creator builds it.
		first.SetActive(false);
		lc.roomToCreate = Room(first.AddComponent<LevelCreatorRoom>(), "Forest", right.gameObject);
		return lc.roomToCreate;
	}

	/// <summary>
	/// Gives a room the forest prefab kind, the drunken-walk layout, a name and the objects it must
	/// contain.
	/// </summary>
	static LevelCreatorRoom Room(LevelCreatorRoom room, string roomName, params GameObject[] requiredObjects)
	{
		room.gameObject.AddComponent<AudioSource>();
		room.prefab = LevelCreatorRoomPrefab.Forest;
		room.roomType = LevelCreatorRoomType.DrunkenWalk;
		room.roomName = roomName;
		room.requiredObjects.AddRange(requiredObjects);
		return room;
	}

	/// <summary>
	/// Runs the frames and returns what the game logged meanwhile.
	/// </summary>
	static string RunLogged(float seconds)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			EngineHost.RunFor(seconds);
		}
		finally
		{
			// Restores the console even when a frame throws, so later output is not lost into this
			// writer.
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
