using System;
using UnityEngine;

public class PassageFadeToBlack : MonoBehaviour
{
	public GameObject lockedBlockCantGoBack;

	public LevelCreatorPassage passage;

	public GameObject soulPoint;

	/// <summary>
	/// Heroes entering the passage start a room change, but only while the level creator is idle.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D coll)
	{
		this.ProcessTrigger(coll);
	}

	private void ProcessTrigger(Collider2D coll)
	{
		if (coll.gameObject.CompareTag("Hero"))
		{
			Hero component = coll.gameObject.GetComponent<Hero>();
			LevelCreator levelCreator = component.levelCreator;
			if (levelCreator.state == LevelCreatorState.Idle)
			{
				bool flag = true;
				// In multiplayer every hero has to be inside this trigger's bounds, otherwise
				// nobody passes.
				if (component.ui.gameInfo.heroes.Count > 1)
				{
					Bounds bounds = base.GetComponent<BoxCollider2D>().bounds;
					for (int i = 0; i < component.ui.gameInfo.heroes.Count; i++)
					{
						Hero hero = component.ui.gameInfo.heroes[i];
						if (component != hero && !bounds.Intersects(hero.GetComponent<BoxCollider2D>().bounds))
						{
							flag = false;
							break;
						}
					}
				}
				if (flag && this.passage.nextRoom.hasBeenEmptied)
				{
					flag = false;
					UnityEngine.Debug.Log("This passage's room has been emptied and is inaccessible.");
				}
				if (flag)
				{
					// Marking the state busy straight away stops repeat triggers from starting a
					// second transition.
					levelCreator.state = LevelCreatorState.CreatingLevel;
					MyUI ui = component.ui;
					// A quick-restart marker takes the place of the black overlay, and it is used
					// up only once.
					GameObject gameObject = GameObject.FindWithTag("QUICK_RESTART");
					if (gameObject != null)
					{
						UnityEngine.Object.Destroy(gameObject);
					}
					else
					{
						ui.bigBlackScreenOverlay.ShowOverlay();
					}
					if (this.passage.nextLevelContainer != null)
					{
						levelCreator.containerToEnable = this.passage.nextLevelContainer;
						levelCreator.passageHeroIsEntering = this.passage.sisterPassage;
						levelCreator.waypointHeroIsEntering = null;
						foreach (Hero hero2 in component.ui.gameInfo.heroes)
						{
							// Sends floating souls to the sister passage's soul point on the far
							// side.
							hero2.soulPassagePoint = levelCreator.passageHeroIsEntering.fadeToBlack.soulPoint;
						}
						base.Invoke("SwitchLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
					}
					else
					{
						levelCreator.containerToEnable = null;
						PrefabMaster prefabMaster = component.ui.prefabMaster;
						GameObject gameObject2 = null;
						switch (this.passage.nextRoom.prefab)
						{
						case LevelCreatorRoomPrefab.Encampment:
							gameObject2 = prefabMaster.encampmentRoom;
							break;
						case LevelCreatorRoomPrefab.Forest:
							gameObject2 = prefabMaster.forestRoom;
							break;
						case LevelCreatorRoomPrefab.HydraLair:
							gameObject2 = prefabMaster.hydraLairRoom;
							break;
						case LevelCreatorRoomPrefab.CTF:
							gameObject2 = prefabMaster.ctfRoom;
							break;
						case LevelCreatorRoomPrefab.JazzaLair:
							gameObject2 = prefabMaster.jazzaRoom;
							break;
						case LevelCreatorRoomPrefab.KidnappingRoom:
							gameObject2 = prefabMaster.kidnappingRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.KidnappingBoss:
							gameObject2 = prefabMaster.kidnappingBossRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.ScreenShotSaturday:
							gameObject2 = prefabMaster.screenShotSaturdayRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.AttackOfTheZaeries:
							gameObject2 = prefabMaster.attackOfTheZaeriesRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.TimeFlux:
							gameObject2 = prefabMaster.timeFluxRoom.gameObject;
							break;
						case LevelCreatorRoomPrefab.Vials:
							gameObject2 = prefabMaster.vialsRoom.gameObject;
							break;
						}
						LevelCreatorRoom component2 = UnityEngine.Object.Instantiate<GameObject>(gameObject2).GetComponent<LevelCreatorRoom>();
						component2.transform.parent = levelCreator.transform;
						levelCreator.roomToCreate = component2;
						// Counts rooms from earlier games as well, so enemy stat level-ups happen
						// at absolute room numbers, and each one fires once.
						int num = levelCreator.roomsCreated.Count + levelCreator.roomsClearedInPreviousGame;
						if (levelCreator.roomNumbersToLevelUpEnemyStats.Contains(num))
						{
							levelCreator.roomNumbersToLevelUpEnemyStats.Remove(num);
							levelCreator.LevelUpEnemyStats();
						}
						if (levelCreator.needToSayThatEnemiesAreStronger)
						{
							levelCreator.needToSayThatEnemiesAreStronger = false;
							base.Invoke("ShowIntermission", BigBlackScreenOverlay.duration + 0.1f);
							// Pushes level creation back by 2.6 s so the intermission text can
							// show over the black screen.
							base.Invoke("LoadNewLevel", 2.6f + BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
						}
						else
						{
							base.Invoke("LoadNewLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
						}
					}
					// Switched off so this trigger cannot fire again; OnEnable switches it back
					// on.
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

	/// <summary>
	/// A passage that leads to an emptied room shows the block that stops the hero going back.
	/// </summary>
	public void OnEnable()
	{
		base.GetComponent<BoxCollider2D>().enabled = true;
		if (this.passage && this.passage.nextRoom && this.passage.nextRoom.hasBeenEmptied)
		{
			this.lockedBlockCantGoBack.SetActive(true);
		}
	}
}
