/*
 * Copies setup choices from a root-level NewGameInfo object into the scene's GameInfo and, in
 * local co-op, builds the extra players. The existing Hero becomes player one. Each further player
 * gets a new hero placed to the right, along with its name, input device, HUD and indicator.
 * Finally one player column is made for each hero. NewGameInfo is kept across scene loads, and
 * nothing happens when it is absent.
 */
using UnityEngine;

public class GameModeInitialiser : MonoBehaviour
{
	public void Start ()
	{
		MyUI ui = GameObject.FindWithTag ("UI").GetComponent<MyUI> ();

		GameObject gameInfoGO = GameObject.Find ("/NewGameInfo");
		if (gameInfoGO != null) {
			DontDestroyOnLoad (gameInfoGO);
			GameInfo src_gameInfo = gameInfoGO.GetComponent<GameInfo> ();
			ui.gameInfo.gameMode = src_gameInfo.gameMode;
			Hero hero1 = GameObject.Find ("/Hero").GetComponent<Hero> ();
			if (ui.gameInfo.gameMode == GameMode.LocalCoop) {
				ui.singleplayerHUD.SetActive (false);
				ui.playerHudManager.gameObject.SetActive (true);
				hero1.player.displayName = src_gameInfo.playerNames [0];
                hero1.multiplayerGlow.gameObject.SetActive(true);
				PlayerHud p1_hud = ui.playerHudManager.huds [0];
				p1_hud.Init (hero1);
				hero1.inputDevice = src_gameInfo.playerJoystickKeycodes [0].inputDevice;

				ui.gameInfo.playerNames.Add (src_gameInfo.playerNames [0]);
				ui.playerIndicators [0].SetName (hero1.player.displayName);
				// Clearing first keeps the input types index-aligned with the players, with player
				// one at index 0.
				ui.gameInfo.PlayerInputTypes.Clear ();
				ui.gameInfo.PlayerInputTypes.Add (src_gameInfo.PlayerInputTypes [0]);
				ui.gameInfo.playerJoystickKeycodes.Add (src_gameInfo.playerJoystickKeycodes [0]);

				ui.playerIndicators [0].Init (hero1);

				// The loop starts at 1 because player one uses the existing hero. totalPlayers
				// must not exceed the length of any source list or of playerIndicators.
				for (int i = 1; i < src_gameInfo.totalPlayers; i++) {
					ui.gameInfo.playerNames.Add (src_gameInfo.playerNames [i]);
					ui.gameInfo.PlayerInputTypes.Add (src_gameInfo.PlayerInputTypes [i]);
					ui.gameInfo.playerJoystickKeycodes.Add (src_gameInfo.playerJoystickKeycodes [i]);
					// Player i spawns i units to the right of player one, so the third player (i =
					// 2) appears two units right.
					GameObject newHeroGO = Instantiate (ui.prefabMaster.hero, hero1.transform.position + (Vector3)new Vector2 (i, 0), hero1.transform.rotation);
					Hero hero2 = newHeroGO.GetComponent<Hero> ();
					hero2.thisHero = hero2;
					// Player numbers start at 1 while list indexes start at 0, so index 1 becomes
					// Hero2.
					hero2.player.number = i + 1;
					hero2.input.Init (hero2, false);
					hero2.inputDevice = src_gameInfo.playerJoystickKeycodes [i].inputDevice;
                    hero2.multiplayerGlow.gameObject.SetActive(true);
                    newHeroGO.name = "Hero" + hero2.player.number;
					hero2.player.displayName = src_gameInfo.playerNames [i];
					ui.playerIndicators [i].SetName (hero2.player.displayName);
					// Unity expects a single active AudioListener, so each spawned hero turns its
					// own off and player one's is left as it is.
					hero2.GetComponent<AudioListener> ().enabled = false;

					// Each extra HUD is a clone of the first one and is placed under the same
					// parent as player one's HUD.
					PlayerHud p2_hud = Instantiate (ui.playerHudManager.huds [0].gameObject).GetComponent<PlayerHud>();
					p2_hud.transform.parent = p1_hud.transform.parent;
					p2_hud.Init (hero2);
					p2_hud.interactionText.UpdateButtonMaterial (hero2);

					ui.playerIndicators [i].Init (hero2);
				}

				ui.playerHudManager.UpdateHudPositions ();

				// One player column is created for each hero in the scene GameInfo's heroes list.
				foreach (Hero hero in ui.gameInfo.heroes) {
					PlayerColumn playerColumn = Instantiate (ui.prefabMaster.playerColumn).GetComponent<PlayerColumn> ();
					playerColumn.Init (hero);
				}
				ui.playerColumnManager.hero = hero1;
			}
		}
	}	
}
