/*
 * Fills a conversation with lines chosen from the version checker each time the object is enabled.
 * It gives an update notice when the latest version is higher than this one, a separate line when
 * the latest version is -1, and status lines otherwise. Awake looks up the LevelCreator that
 * OnEnable relies on, since Unity calls Awake before OnEnable.
 */
using System.Text;
using UnityEngine;

public class Versionia : MonoBehaviour 
{
	public Conversation conversation;
	public TalkingPoint talkingPoint;
	public static string fontColor = "#ab5d93";
	public LevelCreator levelCreator;
	public WWW www;
	
	public void Awake()
	{
		levelCreator = LevelCreator.GetLevelCreator();
	}
		
	
	public void OnEnable()
	{
		PrepareConversation();
	}
	
	public void PrepareConversation()
	{
		// Clearing first keeps repeated enables from stacking sentences.
		conversation.sentences.Clear();
		
		if(ClientIsOutdated())
		{
			conversation.sentences.Add(CreateSentence(5, LanguageManager.GetString("Versionia_ANewVersionIsAvailable")));
			conversation.sentences.Add(CreateSentence(5, LanguageManager.GetString("Versionia_ButDontTellHerThat")));
			StringBuilder sb = new StringBuilder();
			sb.Append(LanguageManager.GetString("Versionia_YoureUsingVersionX"));
			// The first %NUMBER% is replaced before the second text is appended, so each
			// placeholder gets its own number. With this version 12 and latest 13, the first
			// sentence shows 12 and the second shows 13.
			sb.Replace("%NUMBER%",levelCreator.versionChecker.thisVersion.ToString());
			sb.Append("  ");
			sb.Append(LanguageManager.GetString("Versionia_VersionXHasBeenReleased"));
			sb.Replace("%NUMBER%",levelCreator.versionChecker.latestVersion.ToString());
			conversation.sentences.Add(CreateSentence(5, sb.ToString()));
			conversation.sentences.Add(CreateSentence(5, LanguageManager.GetString("Versionia_AnywayPleaseVisit")));
			// Only the update notice is marked important; CheckForImportance then reads the flag.
			conversation.isImportant = true;
			
		}
		else if(levelCreator.versionChecker.latestVersion == -1)
		{
			conversation.sentences.Add(CreateSentence(5, LanguageManager.GetString("Versionia_IWishThisDungeon")));
			conversation.isImportant = false;
		}
		else
		{
			conversation.sentences.Add(CreateSentence(5, LanguageManager.GetString("Versionia_CellularReceptionIsntGreat")));
			conversation.sentences.Add(CreateSentence(7, LanguageManager.GetString("Versionia_AccordingToMyFeed")));
			conversation.sentences.Add(CreateSentence(6, LanguageManager.GetString("Versionia_IWillLetYouKnow")));
			conversation.isImportant = false;
		}
		
		conversation.CheckForImportance();
	}
	
	public bool ClientIsOutdated()
	{
		return levelCreator.versionChecker.latestVersion > levelCreator.versionChecker.thisVersion;
	}
	
	public ConversationSentence CreateSentence(int vocalPlays, string words)
	{
		ConversationSentence cs = new ConversationSentence();
		cs.vocalPlays = vocalPlays;
		cs.words = words;
		// Every sentence shares the same talking point.
		cs.talkingPoint = talkingPoint;
		return cs;
	}
}
