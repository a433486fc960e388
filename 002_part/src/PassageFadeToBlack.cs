/*
 * Trigger at a passage that starts the move to the next room when a hero walks in. ProcessTrigger
 * checks that the level creator is idle, that every other hero also stands in the trigger, and
 * that the next room has not been emptied. It then sets the creator to CreatingLevel, shows the
 * black overlay, and schedules either SwitchLevel for a prebuilt container or LoadNewLevel for a
 * freshly instantiated room prefab. The scheduled methods act on the level creator of
 * Hero.GetHero(), not necessarily on the entering hero's.
 */
using System;
using UnityEngine;

public class PassageFadeToBlack : MonoBehaviour
{
	public GameObject lockedBlockCantGoBack;

	public LevelCreatorPassage passage;

	public GameObject soulPoint;

	public void OnTriggerEnter2D(Collider2D coll)
	{
		this.ProcessTrigger(coll);
	}

	private void ProcessTrigger(Collider2D coll)
	{
		if (coll.gameObject.CompareTag("Hero"))
		{
			Hero enteringHero = coll.gameObject.GetComponent<Hero>();
			LevelCreator levelCreator = enteringHero.levelCreator;
			// Only an idle level creator accepts a passage; the state change below blocks repeat
			// triggers while a level is being made.
			if (levelCreator.state == LevelCreatorState.Idle)
			{
				bool canPass = true;
				// With several heroes, each other hero's box must intersect this trigger's bounds;
				// one hero outside blocks the passage.
				if (enteringHero.ui.gameInfo.heroes.Count > 1)
				{
					Bounds bounds = base.GetComponent<BoxCollider2D>().bounds;
					for (int i = 0; i < enteringHero.ui.gameInfo.heroes.Count; i++)
					{
						Hero otherHero = enteringHero.ui.gameInfo.heroes[i];
						if (enteringHero != otherHero && !bounds.Intersects(otherHero.GetComponent<BoxCollider2D>().bounds))
						{
							canPass = false;
							break;
						}
					}
				}
				if (canPass && this.passage.nextRoom.hasBeenEmptied)
				{
					canPass = false;
					UnityEngine.Debug.Log("This passage's room has been emptied and is inaccessible.");
				}
				if (canPass)
				{
					levelCreator.state = LevelCreatorState.CreatingLevel;
					MyUI ui = enteringHero.ui;
					GameObject quickRestartMarker = GameObject.FindWithTag("QUICK_RESTART");
					// A quick-restart marker is used up here, and the overlay is skipped for that
					// one transition.
					if (quickRestartMarker != null)
					{
						UnityEngine.Object.Destroy(quickRestartMarker);
					}
					else
					{
						ui.bigBlackScreenOverlay.ShowOverlay();
					}
					// A set nextLevelContainer means a prebuilt level. The creator enables it, the
					// hero arrives at the sister passage, and every hero's souls are routed to
					// that passage's soul point.
					if (this.passage.nextLevelContainer != null)
					{
						levelCreator.containerToEnable = this.passage.nextLevelContainer;
						levelCreator.passageHeroIsEntering = this.passage.sisterPassage;
						levelCreator.waypointHeroIsEntering = null;
						foreach (Hero eachHero in enteringHero.ui.gameInfo.heroes)
						{
							eachHero.soulPassagePoint = levelCreator.passageHeroIsEntering.fadeToBlack.soulPoint;
						}
						base.Invoke("SwitchLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
					}
					else
					{
						levelCreator.containerToEnable = null;
						PrefabMaster prefabMaster = enteringHero.ui.prefabMaster;
						GameObject roomPrefab = null;
						switch (this.passage.nextRoom.prefab)
						{
						case LevelCreatorRoomPrefab.Encampment:
							roomPrefab = prefabMaster.encampmentRoom;
							break;
						case LevelCreatorRoomPrefab.Forest:
							roomPrefab = prefabMaster.forestRoom;
							break;
						case LevelCreatorRoomPrefab.HydraLair:
							roomPrefab = prefabMaster.hydraLairRoom;
							break;
						case LevelCreatorRoomPrefab.CTF:
							roomPrefab = prefabMaster.ctfRoom;
							break;
						case LevelCreatorRoomPrefab.JazzaLair:
							roomPrefab = prefabMaster.jazzaRoom;
							break;
						case LevelCreatorRoomPrefab.KidnappingRoom:
							roomPrefab = prefabMaster.kidnappingRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.KidnappingBoss:
							roomPrefab = prefabMaster.kidnappingBossRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.ScreenShotSaturday:
							roomPrefab = prefabMaster.screenShotSaturdayRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.AttackOfTheZaeries:
							roomPrefab = prefabMaster.attackOfTheZaeriesRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.TimeFlux:
							roomPrefab = prefabMaster.timeFluxRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.Vials:
							roomPrefab = prefabMaster.vialsRoom.gameObject;
							break;
						}
						LevelCreatorRoom newRoom = UnityEngine.Object.Instantiate<GameObject>(roomPrefab).GetComponent<LevelCreatorRoom>();
						newRoom.transform.parent = levelCreator.transform;
						levelCreator.roomToCreate = newRoom;
						// The room number counts rooms created in this game plus those cleared in
						// the previous one; e.g. 3 created and 5 earlier give 8. Removing the
						// entry makes each listed number level enemies up only once.
						int roomNumber = levelCreator.roomsCreated.Count + levelCreator.roomsClearedInPreviousGame;
						if (levelCreator.roomNumbersToLevelUpEnemyStats.Contains(roomNumber))
						{
							levelCreator.roomNumbersToLevelUpEnemyStats.Remove(roomNumber);
							levelCreator.LevelUpEnemyStats();
						}
						if (levelCreator.needToSayThatEnemiesAreStronger)
						{
							levelCreator.needToSayThatEnemiesAreStronger = false;
							// The intermission text appears just after the overlay, and the load
							// waits an extra 2.6 s to leave time for it.
							base.Invoke("ShowIntermission", BigBlackScreenOverlay.duration + 0.1f);
							base.Invoke("LoadNewLevel", 2.6f + BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
						}
						else
						{
							base.Invoke("LoadNewLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
						}
					}
					// Disabling the trigger stops this passage firing again until OnEnable turns
					// it back on.
					base.GetComponent<BoxCollider2D>().enabled = false;
				}
			}
		}
	}

	public void ShowIntermission()
	{
		Hero.GetHero().ui.intermissionText.ShowText("Your enemies grow stronger...");
	}

	public void LoadNewLevel()
	{
		Hero.GetHero().levelCreator.CreateNewLevel();
	}

	public void SwitchLevel()
	{
		Hero.GetHero().levelCreator.SwitchLevel();
	}

	public void OnEnable()
	{
		base.GetComponent<BoxCollider2D>().enabled = true;
		// Unity object checks treat a missing passage or room as false. An emptied next room shows
		// the block that stops the hero going back.
		if (this.passage && this.passage.nextRoom && this.passage.nextRoom.hasBeenEmptied)
		{
			this.lockedBlockCantGoBack.SetActive(true);
		}
	}
}
