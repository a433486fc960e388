/*
 * Keeps a capped, time-stamped list of combat events and renders it as two parallel text columns
 * plus one icon row per event. Callers add lines through AddEntry or AddEntryWithTextures, or
 * rewrite the newest one with EditLastEntry. Each change rebuilds the display through
 * UpdateGUIText while the log object is active, and ShowCombatLog always rebuilds before
 * activating it. The static helpers wrap text in rich-text color tags chosen by entity type, and
 * GetTextureFromEntityType picks an icon for an entity. UpdateGUIText needs iconGroups to hold one
 * group per possible event, and that list is filled from outside before use.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class CombatLog : MonoBehaviour 
{
	#region Members
	
	/// <summary>
	/// Ordered oldest first; TruncateEntries keeps it at 50 entries or fewer after each add.
	/// </summary>
	public List<CombatLogEvent> 		events = new List<CombatLogEvent>();
	public GUIText 						thisGuiText;
	public Hero 						hero;
	public GUITexture 					background;

	public int 							smallKeysObtained = 0;
	public int 							coinsObtained = 0;
	public GUIText 						times;
	/// <summary>
	/// While true, AddEntry records nothing and returns null.
	/// </summary>
	public bool 						isLocked = false;

	public GameObject 					lastWeaponUsed = null;
	public GameObject 					lastGameObjectHit = null;
	public int 							weaponDamageDealt = 0;

	public GameObject iconGroupPrefab;
	public GameObject iconGroupContainer;
	public List<CombatLogIconGroup> iconGroups = new List<CombatLogIconGroup>();

	public Texture acidCloudTrapTexture;
	public Texture acidCloudTexture;
	public Texture archerArrowTexture;
	public Texture archerTexture;
	public Texture archerTextureLeft;
	public Texture axeTexture;
	public Texture coinTexture;
	public Texture bloatTexture;

	public Texture conductorTexture;
	public Texture conductorTextureLeft;
	public Texture creatureFlameTexture;
	public Texture doorTexture;
	public Texture emeraldDaggerTexture;
	public Texture feelerTexture;
	public Texture fireMageTexture;
	public Texture fireMageTextureLeft;
	public Texture fireMageFlameBallTexture;
	public Texture flailKnightTexture;
	public Texture flamethrowerTexture;
	public Texture grenadeTexture;
	public Texture healthGlobeTexture;
	public Texture healthPotionTexture;
	public Texture heartTexture;
	public Texture heroTexture;
	public Texture heroTextureLeft;
	public Texture hydraTexture;
	public Texture iceWandTexture;
	public Texture jazzaTexture;
	public Texture katanaTexture;
	public Texture leaperTexture;
	public Texture leaperTextureLeft;
	public Texture lightningTexture;
	public Texture monsterExclaimTexture;
	public Texture mrBiggunsTexture;
	public Texture ogreTexture;
	public Texture pinwheelTexture;
	public Texture plusTexture;
	public Texture questGiverTexture;
	public Texture questGiverTextureLeft;
	public Texture rightArrowTexture;
	public Texture rocketLauncherTexture;
	public Texture shieldTexture;
	public Texture skullTexture;
	public Texture smallKeyTexture;
	public Texture soulTexture;
	public Texture spikedClubTexture;
	public Texture spikesTexture;
	public Texture stealthTexture;
	public Texture treasureChestTexture;
	public Texture vsyncTerminalTexture;
	public Texture wallTexture;
	public Texture waypointTexture;
	public Texture zaerieTexture;
	/// <summary>
	/// The value that selects the left-facing texture in GetTextureFromEntityType; any other value
	/// selects the default one.
	/// </summary>
	public static int TextureType_Left = 1;

#endregion
	
	/// <summary>
	/// Wraps the text in a rich-text color tag, so "Hit" becomes
	/// "&lt;color=#d80000&gt;Hit&lt;/color&gt;".
	/// </summary>
	public static string WrapTextWithDamageReceivedColor(string t)
	{
		var builder = new StringBuilder();
		builder.Append("<color=#d80000>");
		builder.Append(t);		
		builder.Append("</color>");
		return builder.ToString();
	}
	
	/// <summary>
	/// Returns null for any entity type without a case here, so items, weapons and traps get no
	/// icon from this method.
	/// </summary>
	public Texture GetTextureFromEntityType(EntityType entityType, int textureType)
	{
		Texture texture = null;
		
		switch (entityType)
		{
		case EntityType.Hydra :
			texture = hydraTexture;
			break;
		case EntityType.MrBigguns :
			texture = mrBiggunsTexture;
			break;
		case EntityType.Archer :
			texture = (textureType != TextureType_Left) ? archerTexture : archerTextureLeft;
			break;
		case EntityType.Bloat :
			texture = bloatTexture;
			break;
		case EntityType.Conductor :
			texture = (textureType != TextureType_Left) ? conductorTexture : conductorTextureLeft;
			break;
		case EntityType.Feeler :
			texture = (textureType != TextureType_Left) ? feelerTexture : feelerTexture;
			break;
		case EntityType.FlailKnight :
			texture = (textureType != TextureType_Left) ? flailKnightTexture : flailKnightTexture;
			break;
		case EntityType.FireMage :
			texture = (textureType != TextureType_Left) ? fireMageTexture : fireMageTextureLeft;
			break;
		case EntityType.Leaper :
			texture = (textureType != TextureType_Left) ? leaperTexture : leaperTextureLeft;
			break;
		case EntityType.Ogre :
			texture = (textureType != TextureType_Left) ? ogreTexture : ogreTexture;
			break;
		case EntityType.Zaerie :
			texture = (textureType != TextureType_Left) ? zaerieTexture : zaerieTexture;
			break;
		}
		
		return texture;
	}
	
	/// <summary>
	/// Reads the static fontColor declared by each entity's class; types with no case fall back to
	/// "#ffffff".
	/// </summary>
	public static string GetHexColorFromEntityType(EntityType entityType)
	{
		var result = string.Empty;
		
		switch (entityType)
		{
		case EntityType.HealthGlobe :
			result = HealthGlobe.fontColor;
			break;
		case EntityType.HealthPotion :
			result = HealthPotion.fontColor;
			break;
		case EntityType.AntiStunPotion :
			result = AntiStunPotion.fontColor;
			break;
		case EntityType.Hydra :
			result = Hydra.fontColor;
			break;
		case EntityType.MrBigguns :
			result = RhinoCatBoss.fontColor;
			break;
		case EntityType.Archer :
			result = Archer.fontColor;
			break;
		case EntityType.Bloat :
			result = Bloat.fontColor;
			break;
		case EntityType.Conductor :
			result = Conductor.fontColor;
			break;
		case EntityType.Feeler :
			result = Feeler.fontColor;
			break;
		case EntityType.FireMage :
			result = FireMage.fontColor;
			break;
		case EntityType.FlailKnight :
			result = FlailKnight.fontColor;
			break;
		case EntityType.Leaper :
			result = Leaper.fontColor;
			break;
		case EntityType.Ogre :
			result = Ogre.fontColor;
			break;
		case EntityType.Zaerie :
			result = Zaerie.fontColor;
			break;
		case EntityType.Axe :
			result = Axe.fontColor;
			break;
		case EntityType.EmeraldDagger :
			result = EmeraldDagger.fontColor;
			break;
		case EntityType.Flamethrower :
			result = Flamethrower.fontColor;
			break;
		case EntityType.Grenades :
			result = BaseballGrenade.fontColor;
			break;
		case EntityType.IceWand :
			result = IceWand.fontColor;
			break;
		case EntityType.Katana :
			result = Katana.fontColor;
			break;
		case EntityType.RocketLauncher :
			result = RocketLauncher.fontColor;
			break;
		case EntityType.SpikedClub :
			result = SpikedClub.fontColor;
			break;
		case EntityType.LadyTallowmere :
			result = QuestGiver.fontColor;
			break;
		case EntityType.Versionia :
			result = Versionia.fontColor;
			break;
		case EntityType.SpikeTrap :
			result = Spikes.fontColor;
			break;
		default :
			result = "#ffffff";
			break;
		}
		
		return result;
	}
	
	public static string FormatStringWithColorTag(string s, EntityType entityType)
	{
		var colorTag = GetHexColorFromEntityType(entityType);
		
		// Only an empty color string leaves the text untagged; the "#ffffff" fallback is not
		// empty, so unlisted types still get a tag.
		if (colorTag.Length > 0)
		{
			return "<color="+colorTag+">" + s + "</color>";
		}
		
		return s;
	}
	
	/// <summary>
	/// Both this and GetLastEvent need at least one event; on an empty list the index is -1 and the
	/// List indexer throws.
	/// </summary>
	public string GetLastEntry()
	{
		return events[events.Count-1].description;
	}
	
	public CombatLogEvent GetLastEvent()
	{
		return events[events.Count-1];
	}
	
	/// <summary>
	/// Removes only one oldest event per call, which is enough because each add grows the list by
	/// one: at 51 events it drops back to 50, matching the 50 icon rows built at startup.
	/// </summary>
	public void TruncateEntries()
	{
		const int kMaxEntries = 50;
		if (events.Count > kMaxEntries)
		{
			events.RemoveAt(0);
		}
	}

	public CombatLogEvent AddEntry(string description)
	{
		if(!isLocked)
		{
			var newEvent = new CombatLogEvent();
			newEvent.description = description;
			// The timestamp is seconds since level load plus, when a hero is set, that hero's
			// timeElapsedFromPreviousSavedGame; for example 30 s into the level with 3600 s stored
			// gives 3630.
			newEvent.time = Time.timeSinceLevelLoad;

			if(hero != null)
			{
				newEvent.time += hero.timeElapsedFromPreviousSavedGame;
			}

			events.Add(newEvent);

			TruncateEntries();

			// Skips the rebuild while the log is hidden, because ShowCombatLog rebuilds it on
			// open.
			if( (gameObject != null) && (gameObject.activeSelf) )
			{
				UpdateGUIText();
			}

			return newEvent;
		}
		return null;
	}

	public CombatLogEvent AddEntryWithTextures(string description, Texture texture1 = null, Texture texture2 = null, Texture texture3 = null)
	{
		// Null when the log is locked, in which case no texture is stored.
		CombatLogEvent newEvent = AddEntry(description);

		if(newEvent != null)
		{
			newEvent.texture1 = texture1;
			newEvent.texture2 = null;
			newEvent.texture3 = null;
		}
		
		if( (gameObject != null) && (gameObject.activeSelf) )
		{
			UpdateGUIText();
		}

		return newEvent;
	}

	/// <summary>
	/// Rewrites the newest event in place. Unlike AddEntry, the new time is only seconds since
	/// level load, with no hero offset. Throws if the log is empty.
	/// </summary>
	public void EditLastEntry(string newDescription)
	{
		var lastEvent = GetLastEvent();
		lastEvent.description = newDescription;
		lastEvent.time = Time.timeSinceLevelLoad;
		
		if(gameObject.activeSelf)
		{
			UpdateGUIText();
		}
	}

	/// <summary>
	/// Hides the corner GUI while open and stretches the background to the current screen size on
	/// every show, so a resized window is still covered.
	/// </summary>
	public void ShowCombatLog()
	{
		hero.ui.cornerGUIs.SetActive(false);

		var pixelInset = background.pixelInset;
		pixelInset.height = Screen.height;
		pixelInset.width = Screen.width;
		background.pixelInset = pixelInset;

		UpdateGUIText();
		gameObject.SetActive(true);
	}
	
	public void HideCombatLog()
	{
		hero.ui.cornerGUIs.SetActive(true);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Rebuilds both columns from scratch, one line per event with the oldest on top. Icon rows are
	/// filled in reverse: the oldest event uses iconGroups[Count-1] and the newest uses
	/// iconGroups[0], which is the lowest row placed at startup. iconGroups must therefore have at
	/// least events.Count entries.
	/// </summary>
	public void UpdateGUIText()
	{
		thisGuiText.text = string.Empty;
		times.text = string.Empty;
		var currIconGroupIndex = events.Count - 1;
		for(var i = 0; i < events.Count; ++i)
		{
			var evt = events[i];
			thisGuiText.text += ("\n" + evt.description);
			
			// An event with an empty description still adds a blank line to the times column,
			// which keeps the two columns aligned.
			if(evt.description.Length > 0)
			{
				var hms = HoursMinsSecs.CreateFromFloat(evt.time);
				
				var hours = hms.hours.ToString();
				
				// Pads single-digit values, so 5 becomes "05" and 12 stays "12".
				if (hours.Length == 1)
				{
					hours = "0" + hours;
				}
				
				var mins = hms.mins.ToString();
				
				if(mins.Length == 1)
				{
					mins = "0" + mins;
				}
				
				var secs = hms.secs.ToString();
				
				if(secs.Length == 1)
				{
					secs = "0" + secs;
				}
				
				times.text += "\n" + hours + ":"+mins+":"+secs;
			}
			else
			{
				times.text += "\n";
			}
			
			var iconGroup = iconGroups[currIconGroupIndex];
			
			// Only icon1 is shown or hidden for each row. A row whose event has no texture is
			// hidden rather than left showing an older icon.
			if(evt.texture1 != null)
			{
				iconGroup.icon1.texture = evt.texture1;
				
				if(!iconGroup.icon1.gameObject.activeSelf)
				{
					iconGroup.icon1.gameObject.SetActive(true);
				}
			}
			else
			{
				if(iconGroup.icon1.gameObject.activeSelf)
				{
					iconGroup.icon1.gameObject.SetActive(false);
				}
			}
			
			--currIconGroupIndex;
		}
	}
}
