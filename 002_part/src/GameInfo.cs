/*
 * Keeps per-session player data: the game mode, heroes, names, input types and controller
 * bindings, with the latest instance exposed as a static global. MyFullSerializer wraps
 * FullSerializer to turn objects into compact JSON and back, and asserts that each step succeeds
 * without warnings. GameInfo also resets input for the current frame, and the next Update clears
 * that flag again. It applies health-on-kill healing to each injured living hero unless the
 * current challenge is the one-hundred-health challenge. A GameInfo on the root object named
 * NewGameInfo holds choices made before play, and NewGameInfoIsLocalCoop checks its mode.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Networking;
using FullSerializer;

public static class MyFullSerializer
{
	/// <summary>
	/// Both methods reuse one shared serializer instance.
	/// </summary>
	static readonly fsSerializer _serializer = new fsSerializer();
	public static string Serialize(Type type, object value) {
		fsData data;
		// AssertSuccessWithoutWarnings throws on a failure or a warning, so a caller gets either a
		// result or an exception.
		_serializer.TrySerialize(type, value, out data).AssertSuccessWithoutWarnings();
		return fsJsonPrinter.CompressedJson(data);
	}

	/// <summary>
	/// The type should match the one used to serialize; the caller casts the returned object.
	/// </summary>
	public static object Deserialize(Type type, string serializedState) {
		fsData data = fsJsonParser.Parse(serializedState);
		object deserialized = null;
		_serializer.TryDeserialize(data, type, ref deserialized).AssertSuccessWithoutWarnings();
		return deserialized;
	}
}



public class GameInfo : MonoBehaviour
{
	public GameMode gameMode;
	public List<Hero> heroes = new List<Hero>();
	public List<string> playerNames = new List<string>();

	[SerializeField]
	private List<LocalCoopSetupInputType> playerInputTypes = new List<LocalCoopSetupInputType>();
	public List<LocalCoopSetupJoystickKeycodes> playerJoystickKeycodes = new List<LocalCoopSetupJoystickKeycodes>();

	public int totalPlayers;

	public List<WiiUControllerType> wiiUControllerTypes = new List<WiiUControllerType>();
	public List<int> wiiUClassicControllerIndexes = new List<int>();
	public List<int> wiiUProControllerIndexes = new List<int>();
	public bool inputWasResetThisFrame = false;
	public List<string> roomSequencesCompleted = new List<string>();

	public static GameInfo global;

	public List<LocalCoopSetupInputType> PlayerInputTypes
	{
		get { return playerInputTypes; }
		set { playerInputTypes = value; }
	}

	public static bool NewGameInfoIsLocalCoop
	{
		get {
			// The leading slash restricts the search to a root-level object.
			GameObject newGameInfoGO = GameObject.Find ("/NewGameInfo");
			if (newGameInfoGO) {
				GameInfo newGameInfoScript = newGameInfoGO.GetComponent<GameInfo> ();
				if (newGameInfoScript.gameMode == GameMode.LocalCoop) {
					return true;
				}
			}
			return false;
		}
	}

	public void Awake ()
	{
		// Each new instance overwrites global, so the most recently awoken GameInfo wins.
		global = this; // so that we can reference this from anywhere in the game
	}

	public void Update ()
	{
		// The flag stays true only until the next Update clears it.
		inputWasResetThisFrame = false;
	}

	public void ResetInputForThisFrame ()
	{
		Input.ResetInputAxes ();
		inputWasResetThisFrame = true;
		// Only the first hero's weapon wheel is reset, so heroes must hold at least one element.
		heroes [0].ui.weaponWheel.hasPressedDownToOpen = false;
	}

	public void ExecuteHealthOnKillForAllHeroes ()
	{
		if (ChallengeManager.Get ().currentChallenge.type != ChallengeType.OneHundredHealthChallenge) {
			foreach (Hero hero in heroes)
			{
                // Dead heroes and heroes already at full health are skipped, so they get no log
                // entry or effect.
                if (hero.health > 0 && hero.health < hero.maxHealth)
                {
                    int healthOnKill = hero.passives.healthOnKill + hero.passives.gear_healthOnKill;
                    if (healthOnKill > 0)
                    {
                        StringBuilder healthOnKillBonusDoneText = new StringBuilder();
                        healthOnKillBonusDoneText.Append(LanguageManager.GetString("HealthOnKill_PassiveLetYouRecoverHealth"));
                        healthOnKillBonusDoneText.Replace("%COLOR_A%", "<color=" + Heart.fontColor + ">");
                        healthOnKillBonusDoneText.Replace("%COLOR_OFF%", "</color>");
                        healthOnKillBonusDoneText.Replace("%COLOR_B%", "<color=" + Heart.healingFontColor + ">");
						healthOnKillBonusDoneText.Replace("%NUMBER%", healthOnKill.ToString());
                        hero.ui.combatLog.AddEntryWithTextures(healthOnKillBonusDoneText.ToString(), hero.ui.combatLog.heartTexture, hero.ui.combatLog.plusTexture, hero.ui.combatLog.heartTexture);

                        // healthRecovered grows by the full bonus, before the clamp below is
                        // applied.
                        hero.stats.healthRecovered += healthOnKill;

                        // Health is added and then clamped, so it never exceeds maxHealth; 95 of 100
                        // plus 10 gives 100.
                        hero.health = Mathf.Min(hero.health + healthOnKill, hero.maxHealth);

                        hero.heartSparkles.Emit(20);

                        // Turning the object off and on again re-triggers whatever runs when it is
                        // activated.
                        hero.heartGradient.gameObject.SetActive(false);
                        hero.heartGradient.gameObject.SetActive(true);

                        FloatingText.CreateFloatingText(hero.transform.position, "+" + healthOnKill + " " + LanguageManager.GetString("Passive_Health"), FloatingText.HeartColor, FloatingText.HealthReceivedFontSize, hero);
                        hero.ui.vm.PlaySoundEffect(hero.healthOnKillSound);
                    }
                }
			}
		}
	}

	public bool SomeoneIsInjured()
	{
		// Returns true as soon as one hero is below maxHealth, and false for an empty list. A dead
		// hero counts as injured here.
		bool atLeastOneHeroIsNotAtFullHealth = false;
		foreach (Hero hero in heroes)
		{
			if (hero.health < hero.maxHealth)
			{
				atLeastOneHeroIsNotAtFullHealth = true;
				break;
			}
		}
		return atLeastOneHeroIsNotAtFullHealth;
	}

}
