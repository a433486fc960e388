using UnityEngine;

/// <summary>
/// The lady of the quest line. Her scenes are driven by cutscene controllers; this holds her
/// conversation, talking point and the effects those scenes use, with the same shape as the other
/// townsfolk.
/// </summary>
public class QuestGiver : MonoBehaviour
{
	public static string fontColor = "#f29ad0";

	public Hero hero;
	public Conversation conversation;
	public TalkingPoint talkingPoint;
	public GameObject finaleTrigger;
	public ParticleSystem kidnappingTearsLeftEye;
	public ParticleSystem kidnappingTearsRightEye;
	public AudioSource jumpSound;
	public Vector2 cageEscapeLandingPosition;

	public void Init(Hero newHero)
	{
		hero = newHero;
		gameObject.SetActive(true);
	}

	public ConversationSentence CreateSentence(int vocalPlays, string words)
	{
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}

	/// <summary>
	/// Mr Bigguns has just turned into the boss: she stays quiet in her cage until the fight is
	/// over and LadyTMournsBiggunsCC takes her out.
	/// </summary>
	public void PrepForBiggunsBeatdown()
	{
		conversation.gameObject.SetActive(false);
	}
}
