/*
 * Holds the game's fixed list of challenges. Awake builds the list once, copies in progress loaded
 * from saved data, and SaveToDisk writes that progress back. One instance survives scene loads,
 * and Get finds it by the ChallengeManager tag and caches it in the static field. Progress lives
 * in each challenge's timeAchieved and highestRoomReached: GetTotalPoints sums the rooms,
 * GetNumberOfChallengesCompleted counts achieved times, and UpdateBreadcrumbs turns both into the
 * challenge category label. SetCurrentChallenge records the chosen challenge and leaves a tagged
 * marker object in the scene.
 */
using System.Text;
using UnityEngine;
using System.Collections.Generic;

public class ChallengeManager : MonoBehaviour
{
	/// <summary>
	/// Assigned by SetCurrentChallenge, which also does that method's scene changes; assigning it
	/// directly skips them.
	/// </summary>
	public Challenge currentChallenge;
	/// <summary>
	/// Replaced with a new list in Awake, so anything set before Awake is discarded. The order is
	/// traps, enemies, weapons, then general, and SaveToDisk writes entries in the same order.
	/// </summary>
	public List<Challenge> challenges;

	/// <summary>
	/// Hex colour strings, one per challenge group, filled from EquipmentAttributes rarity colours
	/// in Awake and read only while building the list.
	/// </summary>
	string generalHexColor;
	string weaponHexColor;
	string enemyHexColor;
	string trapHexColor;

	/// <summary>
	/// Cached instance, filled lazily by Get rather than by Awake.
	/// </summary>
	public static ChallengeManager global;

	public bool transitioningIntoChallenge;

	
	/// <summary>
	/// Joins a localized heading, the completed count over the total, and the points, separated by
	/// dashes, and stores the result on the hero's challenges category. With 5 of 24 done and 17
	/// points, the text shows 5 / 24 followed by the plural points label. The singular key is used
	/// only when the total is exactly 1, so 0 points also gets the plural.
	/// </summary>
	public void UpdateBreadcrumbs(Hero hero)
	{
		int totalPoints = GetTotalPoints();
		
		StringBuilder stringBuilder = new StringBuilder();
		
		stringBuilder.Append(LanguageManager.GetString("Character_SamuelKeeperOfChallenges"));
		stringBuilder.Append("  –  ");
		stringBuilder.Append(GetNumberOfChallengesCompleted().ToString());
		stringBuilder.Append(" / ");
		
		stringBuilder.Append(challenges.Count.ToString());
		stringBuilder.Append(" ");
		stringBuilder.Append(LanguageManager.GetString("Challenge_completed"));
		stringBuilder.Append("  –  ");
		stringBuilder.Append(totalPoints.ToString());
		stringBuilder.Append(" ");
		if (totalPoints == 1)
		{
			stringBuilder.Append(LanguageManager.GetString("Challenge_point_total"));
		}
		else
		{
			stringBuilder.Append(LanguageManager.GetString("Challenge_points_total"));
		}
		hero.ui.massiveGui.challengesCat.breadcrumbName = stringBuilder.ToString();
	}

	/// <summary>
	/// A challenge's best room is its point score, so rooms 5, 0 and 12 give 17; an empty list
	/// gives 0.
	/// </summary>
	public int GetTotalPoints()
	{
		int totalPoints = 0;
		foreach (Challenge challenge in challenges)
		{
			totalPoints += challenge.highestRoomReached;
		}
		return totalPoints;
	}

	/// <summary>
	/// Searches by tag only while the cache is empty. It returns null when no object carries the
	/// tag, and the next call searches again. Unity's null comparison also treats a destroyed
	/// cached instance as null, so the lookup reruns.
	/// </summary>
	public static ChallengeManager Get()
	{
		if (global == null)
		{
			GameObject globalObject = GameObject.FindWithTag("ChallengeManager");
			global = globalObject != null ? globalObject.GetComponent<ChallengeManager>() : null;
		}
		return global;
	}

	/// <summary>
	/// Creates the empty marker only when no object with that tag is found, so repeated calls do
	/// not pile up markers. The tag must exist in the project's tag list, or Unity rejects the
	/// assignment.
	/// </summary>
	public static void CreateChallengeModeIsActiveObjectIfNotExists()
	{
		if (GameObject.FindWithTag("CHALLENGE_MODE_IS_ACTIVE") == null)
		{
			GameObject challengeModeIsActiveObject = new GameObject();
			challengeModeIsActiveObject.name = "CHALLENGE_MODE_IS_ACTIVE";
			challengeModeIsActiveObject.tag = "CHALLENGE_MODE_IS_ACTIVE";
		}
	}

	/// <summary>
	/// Stores the challenge first. For the shield challenge only, it then destroys the first NPC
	/// carrying a RhinoCat component, if there is one. The marker is ensured for every challenge
	/// type.
	/// </summary>
	public void SetCurrentChallenge(Challenge newChallenge)
	{
		this.currentChallenge = newChallenge;

		if (newChallenge.type == ChallengeType.ShieldChallenge)
		{
			GameObject rhinoCatObject = null;
			// FindGameObjectsWithTag returns only active objects, so an inactive RhinoCat NPC is
			// not found or removed.
			foreach (GameObject npcObject in GameObject.FindGameObjectsWithTag("NPC"))
			{
				if (npcObject.GetComponent<RhinoCat>() != null)
				{
					rhinoCatObject = npcObject;
					break;
				}
			}
			if (rhinoCatObject != null)
			{
				Destroy(rhinoCatObject);
			}
		}

		CreateChallengeModeIsActiveObjectIfNotExists();
	}

	/// <summary>
	/// Asks each challenge to refresh its own text after the language changes.
	/// </summary>
	public void ReapplyLanguageStrings()
	{
		for(int i = 0; i < this.challenges.Count; i++)
		{
			Challenge challenge = this.challenges[i];
			
			challenge.ReapplyLanguageStrings();
		}
	}

	/// <summary>
	/// The count includes this object, so a second manager arriving with a new scene destroys
	/// itself. Destroy is deferred to the end of the frame, so the return is what stops the
	/// duplicate from rebuilding the list and reading saved data. The surviving manager is kept
	/// across scene loads.
	/// </summary>
	public void Awake()
	{
		if (GameObject.FindGameObjectsWithTag("ChallengeManager").Length > 1)
		{
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);


		challenges = new List<Challenge>();

		// Traps, enemies, weapons and general use rarity colours 2, 3, 4 and 5 respectively.
		trapHexColor = EquipmentAttributes.rarityColor2;
		enemyHexColor = EquipmentAttributes.rarityColor3;
		weaponHexColor = EquipmentAttributes.rarityColor4;
		generalHexColor = EquipmentAttributes.rarityColor5;

		// Traps
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_AcidTrap_Title"), LanguageManager.GetString("Challenge_AcidTrap_Description"), ChallengeType.AcidTrapChallenge, trapHexColor, 27, "Challenge_AcidTrapChallenge", "Challenge_AcidTrap_Title", "Challenge_AcidTrap_Description"));
		// Each entry takes the localized title and description, its type, group colour, a number
		// and a name, then the raw title and description keys. The list holds 24 challenges: 2
		// traps, 9 enemies, 8 weapons and 5 general.
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Spike_Title"), LanguageManager.GetString("Challenge_Spike_Description"), ChallengeType.SpikeChallenge, trapHexColor, 28, "Challenge_SpikeChallenge", "Challenge_Spike_Title", "Challenge_Spike_Description"));

		// Enemies
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Archer_Title"), LanguageManager.GetString("Challenge_Archer_Description"), ChallengeType.ArcherChallenge, enemyHexColor, 20, "Challenge_ArcherChallenge", "Challenge_Archer_Title", "Challenge_Archer_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Bloat_Title"), LanguageManager.GetString("Challenge_Bloat_Description"), ChallengeType.BloatChallenge, enemyHexColor, 32, "Challenge_BloatChallenge", "Challenge_Bloat_Title", "Challenge_Bloat_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Conductor_Title"), LanguageManager.GetString("Challenge_Conductor_Description"), ChallengeType.ConductorChallenge, enemyHexColor, 21, "Challenge_ConductorChallenge", "Challenge_Conductor_Title", "Challenge_Conductor_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Feeler_Title"), LanguageManager.GetString("Challenge_Feeler_Description"), ChallengeType.FeelerChallenge, enemyHexColor, 31, "Challenge_FeelerChallenge", "Challenge_Feeler_Title", "Challenge_Feeler_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_FireMage_Title"), LanguageManager.GetString("Challenge_FireMage_Description"), ChallengeType.FireMageChallenge, enemyHexColor, 22, "Challenge_FireMageChallenge", "Challenge_FireMage_Title", "Challenge_FireMage_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_FlailKnight_Title"), LanguageManager.GetString("Challenge_FlailKnight_Description"), ChallengeType.FlailKnightChallenge, enemyHexColor, 23, "Challenge_FlailKnightChallenge", "Challenge_FlailKnight_Title", "Challenge_FlailKnight_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Leaper_Title"), LanguageManager.GetString("Challenge_Leaper_Description"), ChallengeType.LeaperChallenge, enemyHexColor, 24, "Challenge_LeaperChallenge", "Challenge_Leaper_Title", "Challenge_Leaper_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Ogre_Title"), LanguageManager.GetString("Challenge_Ogre_Description"), ChallengeType.OgreChallenge, enemyHexColor, 25, "Challenge_OgreChallenge", "Challenge_Ogre_Title", "Challenge_Ogre_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Zaerie_Title"), LanguageManager.GetString("Challenge_Zaerie_Description"), ChallengeType.ZaerieChallenge, enemyHexColor, 26, "Challenge_ZaerieChallenge", "Challenge_Zaerie_Title", "Challenge_Zaerie_Description"));

		// Weapons
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Axe_Title"), LanguageManager.GetString("Challenge_Axe_Description"), ChallengeType.AxeChallenge, weaponHexColor, 12, "Challenge_AxeChallenge", "Challenge_Axe_Title", "Challenge_Axe_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_EmeraldDagger_Title"), LanguageManager.GetString("Challenge_EmeraldDagger_Description"), ChallengeType.EmeraldDaggerChallenge, weaponHexColor, 13, "Challenge_EmeraldDaggerChallenge", "Challenge_EmeraldDagger_Title", "Challenge_EmeraldDagger_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Flamethrower_Title"), LanguageManager.GetString("Challenge_Flamethrower_Description"), ChallengeType.FlamethrowerChallenge, weaponHexColor, 14, "Challenge_FlamethrowerChallenge", "Challenge_Flamethrower_Title", "Challenge_Flamethrower_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Grenade_Title"), LanguageManager.GetString("Challenge_Grenade_Description"), ChallengeType.GrenadeChallenge, weaponHexColor, 15, "Challenge_GrenadeChallenge", "Challenge_Grenade_Title", "Challenge_Grenade_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_IceWand_Title"), LanguageManager.GetString("Challenge_IceWand_Description"), ChallengeType.IceWandChallenge, weaponHexColor, 16, "Challenge_IceWandChallenge", "Challenge_IceWand_Title", "Challenge_IceWand_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Katana_Title"), LanguageManager.GetString("Challenge_Katana_Description"), ChallengeType.KatanaChallenge, weaponHexColor, 17, "Challenge_KatanaChallenge", "Challenge_Katana_Title", "Challenge_Katana_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_RocketLauncher_Title"), LanguageManager.GetString("Challenge_RocketLauncher_Description"), ChallengeType.RocketLauncherChallenge, weaponHexColor, 18, "Challenge_RocketLauncherChallenge", "Challenge_RocketLauncher_Title", "Challenge_RocketLauncher_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_SpikedClub_Title"), LanguageManager.GetString("Challenge_SpikedClub_Description"), ChallengeType.SpikedClubChallenge, weaponHexColor, 19, "Challenge_SpikedClubChallenge", "Challenge_SpikedClub_Title", "Challenge_SpikedClub_Description"));

		// General
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_100Health_Title"), LanguageManager.GetString("Challenge_100Health_Description"), ChallengeType.OneHundredHealthChallenge, generalHexColor, 8, "Challenge_OneHundredHealthChallenge", "Challenge_100Health_Title", "Challenge_100Health_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_DoubleSpeed_Title"), LanguageManager.GetString("Challenge_DoubleSpeed_Description"), ChallengeType.DoubleSpeedChallenge, generalHexColor, 9, "Challenge_DoubleSpeedChallenge", "Challenge_DoubleSpeed_Title", "Challenge_DoubleSpeed_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Elite_Title"), LanguageManager.GetString("Challenge_Elite_Description"), ChallengeType.EliteChallenge, generalHexColor, 10, "Challenge_EliteChallenge", "Challenge_Elite_Title", "Challenge_Elite_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Shield_Title"), LanguageManager.GetString("Challenge_Shield_Description"), ChallengeType.ShieldChallenge, generalHexColor, 30, "Challenge_ShieldChallenge", "Challenge_Shield_Title", "Challenge_Shield_Description"));
		challenges.Add(Challenge.NewChallenge(LanguageManager.GetString("Challenge_Stunnable_Title"), LanguageManager.GetString("Challenge_Stunnable_Description"), ChallengeType.StunnableChallenge, generalHexColor, 11, "Challenge_StunnableChallenge", "Challenge_Stunnable_Title", "Challenge_Stunnable_Description"));

		// Platforms that keep data in the data class load from it; all others load from disk.
		DataLocation dataLocation = ThisPlatform.StoresDataInDataClass ? DataLocation.DataClass : DataLocation.Disk;
		SavedChallenges savedChallenges = FileLoader.GetSavedChallenges(dataLocation);
		
		// Each saved entry goes to the first challenge of the same type, copying its time and best
		// room, and a saved type with no match is ignored. Challenges with no saved entry keep the
		// values NewChallenge gave them.
		if (savedChallenges.savedChallenges.Count > 0)
		{
			foreach (SavedChallenge savedChallenge in savedChallenges.savedChallenges)
			{
				foreach (Challenge challenge in challenges)
				{
					if (challenge.type == savedChallenge.challengeType)
					{
						challenge.timeAchieved = savedChallenge.timeAchieved;
						challenge.highestRoomReached = savedChallenge.highestRoomReached;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts a challenge only when timeAchieved is above 1.0, so a value of 1.0 or less, including
	/// 0, is not completed.
	/// </summary>
	public int GetNumberOfChallengesCompleted()
	{
		int num = 0;
		foreach (Challenge challenge in this.challenges)
		{
			if (challenge.timeAchieved > 1.0)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Writes nothing while the developer console's cheat lines are visible, so a cheated run never
	/// changes saved progress.
	/// </summary>
	public void SaveToDisk(Hero hero)
	{
		if (hero.ui.devConsole.cheatLines.gameObject.activeSelf)
		{
			Debug.Log("Not saving challenges because cheats have been used.");
			return;
		}
		
		SavedChallenges savedChallenges = new SavedChallenges();
		foreach (Challenge challenge in this.challenges)
		{
			// Only challenges with at least one room reached are written. An untouched challenge
			// leaves no entry, and Awake keeps its defaults on the next load.
			if (challenge.highestRoomReached > 0)
			{
				SavedChallenge savedChallenge = new SavedChallenge();
				savedChallenge.challengeType = challenge.type;
				savedChallenge.timeAchieved = challenge.timeAchieved;
				savedChallenge.highestRoomReached = challenge.highestRoomReached;
				savedChallenges.savedChallenges.Add(savedChallenge);
			}
		}
		
		bool useExternalSaveFolder = true;
		if (useExternalSaveFolder)
		{
			// The file name is Challenges, then SaveLoad's extension, then a fixed suffix, inside
			// the save folder. A failed write only logs a warning and leaves the progress in
			// memory unchanged.
			string filePath = GameSaver.GetSavePath() + "/Challenges." + SaveLoad.FileExtension + ".tallowmere";
			bool fileWasSaved = SaveLoad.SaveFile(filePath, savedChallenges);

			if (fileWasSaved)
			{
				Debug.Log("SavedChallenges written to: " + filePath);
			}
			else
			{
				Debug.LogWarning("Failed to write SavedChallenges");
			}
		}
	}
}
