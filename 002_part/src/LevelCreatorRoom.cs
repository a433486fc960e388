/*
 * Describes one generated room and builds its floor layout. CreateFloorVectors fills floorVectors
 * according to roomType, then SetSpawnableVectors derives spawnableVectors from it. The
 * drunken-walk case repeats that derivation until enough spawn cells exist, and it sizes the walk
 * from requiredObjects, so shrines are added to that list before the target is computed. On Start
 * the room looks at the room created just before it, may record a finished sequence name, and
 * saves. Update keeps the decal list within the level creator's limit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelCreatorRoom : MonoBehaviour
{
	public List<Decal> decals = new List<Decal>();

	public bool hasBeenEmptied;

	public LevelCreatorRoomPrefab prefab;

	public List<GameObject> requiredObjects = new List<GameObject>();

	public List<Vector2> floorVectors = new List<Vector2>();

	public List<Vector2> wallVectors = new List<Vector2>();

	public string roomName;

	public LevelCreatorRoomType roomType;

	public Color subtitleTextColor;

	public Color subtitleBackgroundColor;

	public Vector2 monstersToSpawn;

	public bool spawnTraps;

	public bool hasBeenCreated;

	public List<Vector2> spawnableVectors = new List<Vector2>();

	public List<AudioClip> introSpeechClips = new List<AudioClip>();

	public AudioSource speechSource;

	public List<LevelCreatorPassage> passages = new List<LevelCreatorPassage>();

	public bool hasAWaypoint;

	public int floorNumber;

	public bool giveSmallKeyToRandomMonster;

	public bool containsATreasureChest;

	public int maxFeelers;

	public int feelerCount;

	public List<AudioClip> possibleMusicClips = new List<AudioClip>();

	[Header("Allow Shrines?")]
	public bool allowShrines;

	[Header("Hidden Archers")]
	public List<Archer> hiddenArchers = new List<Archer>();

	public void Awake()
	{
		if (this.possibleMusicClips.Count > 0)
		{
			// Random.Range with ints excludes the upper bound, so any index from 0 to Count - 1
			// can be picked; with no clips the AudioSource keeps whatever clip it already has.
			base.GetComponent<AudioSource>().clip = this.possibleMusicClips[UnityEngine.Random.Range(0, this.possibleMusicClips.Count)];
		}
	}

	/// <summary>
	/// Moves every Soul-tagged object that has a Soul or LevelUpStatueSoul component to the first
	/// hero's soulPassagePoint; tagged objects with neither component stay put.
	/// </summary>
	public void RepositionActiveSouls()
	{
		GameObject[] souls = GameObject.FindGameObjectsWithTag("Soul");
		foreach (GameObject soul in souls)
		{
			if (soul.GetComponent<LevelUpStatueSoul>() != null || soul.GetComponent<Soul>() != null)
			{
				soul.transform.position = GameInfo.global.heroes[0].soulPassagePoint.transform.position;
			}
		}
	}

	public void Start()
	{
		// Nothing is recorded or saved unless at least one hero has health above zero and is
		// flagged alive.
		bool anyHeroAlive = false;
		foreach (Hero hero in GameInfo.global.heroes)
		{
			if (hero.health > 0 && hero.isAlive)
			{
				anyHeroAlive = true;
				break;
			}
		}
		if (anyHeroAlive)
		{
			LevelCreator levelCreator = GameInfo.global.heroes[0].levelCreator;
			if (levelCreator.roomsCreated.Count > 1)
			{
				// Count - 2 is the room created before the newest one; with a single room created,
				// nothing is recorded or saved.
				LevelCreatorRoom previousRoom = levelCreator.roomsCreated[levelCreator.roomsCreated.Count - 2];
				if (previousRoom.prefab == LevelCreatorRoomPrefab.HydraLair || previousRoom.prefab == LevelCreatorRoomPrefab.CTF || previousRoom.prefab == LevelCreatorRoomPrefab.JazzaLair || previousRoom.prefab == LevelCreatorRoomPrefab.KidnappingBoss || previousRoom.prefab == LevelCreatorRoomPrefab.ScreenShotSaturday || previousRoom.prefab == LevelCreatorRoomPrefab.AttackOfTheZaeries || previousRoom.prefab == LevelCreatorRoomPrefab.TimeFlux || previousRoom.prefab == LevelCreatorRoomPrefab.Vials || previousRoom.prefab == LevelCreatorRoomPrefab.TreasureShop || previousRoom.prefab == LevelCreatorRoomPrefab.Finale || previousRoom.prefab == LevelCreatorRoomPrefab.Forest)
				{
					string sequenceName = string.Empty;
					// Finale and Forest pass the check above but have no case here, so the game is
					// saved without adding a sequence name.
					switch (previousRoom.prefab)
					{
					case LevelCreatorRoomPrefab.HydraLair:
						sequenceName = "HydraRoomSequence";
						break;
					case LevelCreatorRoomPrefab.CTF:
						sequenceName = "CTFRoomSequence";
						break;
					case LevelCreatorRoomPrefab.JazzaLair:
						sequenceName = "JazzaRoomSequence";
						break;
					case LevelCreatorRoomPrefab.KidnappingBoss:
						sequenceName = "KidnappingRoomSequence";
						break;
					case LevelCreatorRoomPrefab.ScreenShotSaturday:
						sequenceName = "SSSRoomSequence";
						break;
					case LevelCreatorRoomPrefab.TimeFlux:
						sequenceName = "TimeFluxRoomSequence";
						break;
					case LevelCreatorRoomPrefab.AttackOfTheZaeries:
						sequenceName = "ZaerieRoomSequence";
						break;
					case LevelCreatorRoomPrefab.Vials:
						sequenceName = "VialsRoomSequence";
						break;
					case LevelCreatorRoomPrefab.TreasureShop:
						sequenceName = "TreasureShopRoomSequence";
						break;
					}
					if (sequenceName != string.Empty)
					{
						GameInfo.global.roomSequencesCompleted.Add(sequenceName);
					}
					GameSaver.global.SaveGame();
				}
			}
		}
		else
		{
			Debug.Log("Not saving game because no heroes are alive.");
		}
	}

	public void Update()
	{
		if (GameInfo.global.heroes.Count > 0)
		{
			// The oldest decals sit at the front of the list and fade first; e.g. with a limit of
			// 10 and 12 decals, the first two are removed.
			while (this.decals.Count > GameInfo.global.heroes[0].levelCreator.decalLimit)
			{
				Decal decal = this.decals[0];
				this.decals.RemoveAt(0);
				decal.FadeOut();
			}
		}
	}

	public void AddArcherToHiddenArchersList(Archer newArcher)
	{
		// An archer already in the list is ignored, so each archer appears once.
		if (!this.hiddenArchers.Contains(newArcher))
		{
			this.hiddenArchers.Add(newArcher);
		}
	}

	public void SetMaxFeelers()
	{
		// Rolls only while the value is unset, so a nonzero value is kept; the roll gives 2 with a
		// 25% chance and 1 otherwise.
		if (this.maxFeelers == 0)
		{
			if (UnityEngine.Random.Range(0f, 1f) <= 0.25f)
			{
				this.maxFeelers = 2;
			}
			else
			{
				this.maxFeelers = 1;
			}
		}
	}

	public void CreateFloorVectors()
	{
		int spareCellCount = 1;
		switch (this.roomType)
		{
		case LevelCreatorRoomType.PoisonTest:
		{
			// Fixed 4 by 3 grid with x from 0 to 3 and y from 0 to 2, giving twelve cells.
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					this.floorVectors.Add(new Vector2((float)i, (float)j));
				}
			}
			this.SetSpawnableVectors();
			this.hasBeenCreated = true;
			break;
		}
		case LevelCreatorRoomType.HomeTown:
			this.floorVectors.Add(new Vector2(0f, 0f));
			this.floorVectors.Add(new Vector2(-3f, 0f));
			this.SetSpawnableVectors();
			this.hasBeenCreated = true;
			break;
		case LevelCreatorRoomType.DrunkenWalk:
		{
			Vector2 walkPosition = Vector2.zero;
			this.floorVectors.Add(walkPosition);
			if (this.allowShrines && ShrineManager.Global.allowShrines)
			{
				int shrinesAdded = 0;
				bool forceShrines = GameInfo.global.heroes[0].ui.devConsole.forceShrines;
				bool keepRolling = true;
				while (keepRolling)
				{
					// The first shrine rolls at 0.3 and a second at 0.3 * 0.25 = 0.075. The loop
					// stops on the first failed roll or after two shrines; forceShrines makes
					// every roll succeed, so it always gives two.
					float firstShrineChance = 0.3f;
					float secondShrineChance = firstShrineChance * 0.25f;
					float shrineChance = (shrinesAdded != 0) ? secondShrineChance : firstShrineChance;
					if (UnityEngine.Random.Range(0f, 1f) <= shrineChance || forceShrines)
					{
						shrinesAdded++;
						GameObject shrinePrefab = (GameObject)Resources.Load("Prefabs/Shrine");
						this.requiredObjects.Add(shrinePrefab);
						if (shrinesAdded == 2)
						{
							keepRolling = false;
						}
					}
					else
					{
						keepRolling = false;
					}
				}
			}
			// Example: two existing required objects plus one shrine, with monstersToSpawn.y of 4,
			// need 3 + 4 + 1 = 8 spawnable cells.
			int walkTarget = Mathf.RoundToInt((float)this.requiredObjects.Count + this.monstersToSpawn.y + (float)spareCellCount);
			int newCellsThisPass = 0;
			// walkPosition is not reset between passes, so each pass continues the walk from where
			// the last one stopped. Spawnable cells are recounted only after a full pass.
			while (this.spawnableVectors.Count < walkTarget)
			{
				newCellsThisPass = 0;
				while (newCellsThisPass < walkTarget)
				{
					Vector2 step = Vector2.zero;
					switch (UnityEngine.Random.Range(0, 4))
					{
					case 0:
						step = new Vector2(0f, 1f);
						break;
					case 1:
						step = new Vector2(1f, 0f);
						break;
					case 2:
						step = new Vector2(0f, -1f);
						break;
					case 3:
						step = new Vector2(-1f, 0f);
						break;
					}
					walkPosition += step;
					// Revisited cells do not count toward newCellsThisPass, so each pass adds exactly walkTarget new
					// cells.
					if (!this.floorVectors.Contains(walkPosition))
					{
						this.floorVectors.Add(walkPosition);
						// CTF rooms also take the cell directly above each new walk cell; those
						// extra cells do not count toward newCellsThisPass.
						if (this.prefab == LevelCreatorRoomPrefab.CTF && !this.floorVectors.Contains(walkPosition + new Vector2(0f, 1f)))
						{
							this.floorVectors.Add(walkPosition + new Vector2(0f, 1f));
						}
						newCellsThisPass++;
					}
				}
				this.SetSpawnableVectors();
			}
			this.hasBeenCreated = true;
			break;
		}
		}
	}

	public void SetSpawnableVectors()
	{
		// A cell is spawnable when no floor cell lies directly below it. Example: with floor cells
		// (0,0) and (0,1), only (0,0) qualifies, because (0,1) has (0,0) beneath it.
		this.spawnableVectors.Clear();
		for (int i = 0; i < this.floorVectors.Count; i++)
		{
			Vector2 floorVector = this.floorVectors[i];
			if (!this.floorVectors.Contains(floorVector + new Vector2(0f, -1f)))
			{
				this.spawnableVectors.Add(floorVector);
			}
		}
	}
}
