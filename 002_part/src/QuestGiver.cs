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
	/// over and she escapes it.
	/// </summary>
	public void PrepForBiggunsBeatdown()
	{
		conversation.gameObject.SetActive(false);
	}

	/// <summary>
	/// Mr Bigguns has fallen: she leaves the cage for the room, a body again, at the landing point
	/// RoomCreator marked.
	/// </summary>
	public void EscapeFromCage()
	{
		hero.levelCreator.AddToCurrentLevel(gameObject);
		gameObject.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		GetComponent<BoxCollider2D>().enabled = true;
		transform.position = cageEscapeLandingPosition;
		hero.ui.homeTownManager.ladyTIsCaged = false;
		hero.ui.homeTownManager.ladyTHasEscapedFromCage = true;
	}
}
