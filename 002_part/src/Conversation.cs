using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// An NPC's talk, on a child of the NPC with a trigger collider. A hero in range starts it with
/// Interact; each Interact (or Confirm) then shows the next sentence in a speech bubble, or first
/// finishes the one being typed. A sentence's event runs as the sentence is reached and holds the
/// conversation until it clears eventBeingExecuted and calls Advance. After the last sentence the
/// bubble goes and the ending runs.
/// </summary>
public class Conversation : MonoBehaviour
{
	public List<ConversationSentence> sentences = new List<ConversationSentence>();
	public bool isImportant;
	public bool hasBeenPlayed;
	public ExclamationMark exclamationMark;
	public ConversationEvent eventBeingExecuted;
	public ConversationEnding ending;
	public ControllerSetup controllerSetup;
	public GameObject speechBubblePrefab;
	public GameObject currentSpeechBubble;
	public Hero heroInRange;

	public int currentSentenceIndex = -1;
	public ConversationSentence currentSentence;
	public TalkingPoint currentTalkingPoint;
	public Text speechText;
	public string textToDisplay;
	public int substringPosition;
	public bool isWritingSentence;
	public bool hurryUp;
	public int vocalPlaysLeft;

	public void OnTriggerEnter2D(Collider2D coll)
	{
		Hero hero = coll.GetComponent<Hero>();
		if (hero != null)
		{
			heroInRange = hero;
			if (hero.currentConversation == null)
			{
				hero.interactionText.gameObject.SetActive(true);
			}
			enabled = true;
		}
	}

	/// <summary>
	/// Walking away cuts the talk short without its ending.
	/// </summary>
	public void OnTriggerExit2D(Collider2D coll)
	{
		Hero hero = coll.GetComponent<Hero>();
		if (hero != null && hero == heroInRange)
		{
			hero.interactionText.gameObject.SetActive(false);
			if (hero.currentConversation == GetComponent<Conversation>())
			{
				EndImmediately();
			}
			heroInRange = null;
			enabled = false;
		}
	}

	public void Update()
	{
		Hero talkingHero = GetTalkingHero();
		if (talkingHero != null)
		{
			if (eventBeingExecuted == null &&
				(HeroInput.GetActionDown(MimAction.Interact, talkingHero) || HeroInput.GetActionDown(MimAction.Confirm, talkingHero)))
			{
				// As in cutscenes, hurrying only starts after more than 3 characters, so the press
				// that opened the line does not also skip it.
				if (isWritingSentence)
				{
					if (substringPosition > 3)
					{
						hurryUp = true;
					}
				}
				else
				{
					Advance();
				}
			}
		}
		else if (heroInRange != null && heroInRange.currentConversation == null && heroInRange.CanDoStuff() &&
			HeroInput.GetActionDown(MimAction.Interact, heroInRange))
		{
			Begin(heroInRange);
		}
	}

	/// <summary>
	/// The NPC this conversation belongs to rebuilds its lines for the hero first. Mr Bigguns plays
	/// his laxative cutscene instead once it has been set up.
	/// </summary>
	public void Begin(Hero hero)
	{
		RhinoCat rhinoCat = GetComponentInParent<RhinoCat>();
		if (rhinoCat != null && rhinoCat.giveLaxativeToBiggunsCC != null)
		{
			GetComponent<CircleCollider2D>().enabled = false;
			hero.interactionText.gameObject.SetActive(false);
			rhinoCat.giveLaxativeToBiggunsCC.StartScene(hero);
			return;
		}
		if (rhinoCat != null)
		{
			rhinoCat.PrepareConversation(true);
		}
		OldMan1 oldMan = GetComponentInParent<OldMan1>();
		if (oldMan != null)
		{
			oldMan.PrepareConversation(true);
		}
		CatLady catLady = GetComponentInParent<CatLady>();
		if (catLady != null)
		{
			catLady.PrepConvo();
		}
		ChallengeKeeper challengeKeeper = GetComponentInParent<ChallengeKeeper>();
		if (challengeKeeper != null)
		{
			challengeKeeper.PrepareConversation(hero);
		}
		Scorekeeper scorekeeper = GetComponentInParent<Scorekeeper>();
		if (scorekeeper != null)
		{
			scorekeeper.PrepareConversation();
		}
		IxreNex ixreNex = GetComponentInParent<IxreNex>();
		if (ixreNex != null)
		{
			ixreNex.PrepForSmallTalk();
		}

		hero.interactionText.gameObject.SetActive(false);
		hero.GetComponent<ObjectIsFlipping>().FlipTowardsX(transform.position.x);
		hero.currentConversation = GetComponent<Conversation>();
		enabled = true;
		currentSentenceIndex = -1;
		currentSentence = null;
		Advance();
	}

	/// <summary>
	/// Moves on to the next sentence and runs its event. Lines rebuilt since the last sentence
	/// (sentences cleared and refilled) start again from the first.
	/// </summary>
	public void Advance()
	{
		if (eventBeingExecuted != null)
		{
			return;
		}
		if (currentSentenceIndex < 0 || currentSentenceIndex >= sentences.Count || sentences[currentSentenceIndex] != currentSentence)
		{
			currentSentenceIndex = -1;
		}
		currentSentenceIndex++;
		if (currentSentenceIndex >= sentences.Count)
		{
			End();
			return;
		}
		currentSentence = sentences[currentSentenceIndex];
		ShowSentence(currentSentence);

		if (currentSentence.conversationEvent != null)
		{
			// Set before the call, so an event that finishes at once can clear it and Advance.
			eventBeingExecuted = currentSentence.conversationEvent;
			eventBeingExecuted.ExecuteEvent(GetSpeakingHero());
		}
	}

	public void ShowSentence(ConversationSentence sentence)
	{
		if (currentSpeechBubble == null)
		{
			currentSpeechBubble = (GameObject)Instantiate(speechBubblePrefab);
			currentSpeechBubble.SetActive(true);
		}
		Transform anchor = (sentence.talkingPoint != null) ? sentence.talkingPoint.transform : transform;
		currentSpeechBubble.transform.parent = anchor;
		currentSpeechBubble.transform.localPosition = Vector3.zero;
		speechText = currentSpeechBubble.GetComponentInChildren<Text>();

		SetTalkingPoint(sentence.talkingPoint);
		vocalPlaysLeft = sentence.vocalPlays;
		CancelInvoke("PlayVocalSource");
		PlayVocalSource();

		CancelInvoke("DisplayNextCharacter");
		textToDisplay = sentence.words;
		substringPosition = 0;
		hurryUp = false;
		isWritingSentence = true;
		DisplayNextCharacter();
	}

	/// <summary>
	/// The speaking talking point is enabled and the previous one disabled, as in cutscenes.
	/// </summary>
	public void SetTalkingPoint(TalkingPoint newTalkingPoint)
	{
		if (currentTalkingPoint != null)
		{
			currentTalkingPoint.enabled = false;
		}
		currentTalkingPoint = newTalkingPoint;
		if (currentTalkingPoint != null)
		{
			currentTalkingPoint.enabled = true;
		}
	}

	/// <summary>
	/// One voice blip per call, vocalPlays of them per sentence, 0.1 s apart at pitch 0.9 to 1.1.
	/// </summary>
	public void PlayVocalSource()
	{
		if (vocalPlaysLeft > 0 && currentTalkingPoint != null && currentTalkingPoint.vocalSource != null)
		{
			vocalPlaysLeft--;
			currentTalkingPoint.vocalSource.pitch = Random.Range(0.9f, 1.1f);
			GetSpeakingHero().ui.vm.PlaySoundEffect(currentTalkingPoint.vocalSource);
			Invoke("PlayVocalSource", 0.1f);
		}
	}

	/// <summary>
	/// Reveals one more character per call, every 0.025 s, or the rest at once when hurrying. The
	/// unrevealed tail is kept but drawn clear, so the bubble's layout does not shift as it types.
	/// </summary>
	public void DisplayNextCharacter()
	{
		if (substringPosition > textToDisplay.Length)
		{
			return;
		}
		if (hurryUp)
		{
			substringPosition = textToDisplay.Length;
		}
		string shown = textToDisplay.Substring(0, substringPosition);
		string hidden = textToDisplay.Substring(substringPosition);
		speechText.text = shown + "<color=#00000000>" + hidden + "</color>";
		substringPosition++;
		if (hidden.Length == 0)
		{
			isWritingSentence = false;
			hurryUp = false;
			return;
		}
		Invoke("DisplayNextCharacter", 0.025f);
	}

	/// <summary>
	/// Important lines count as heard once they have played to the end, which removes the
	/// exclamation mark; the ending runs last and may rebuild the lines.
	/// </summary>
	public void End()
	{
		Hero hero = GetSpeakingHero();
		ClearSpeech();
		if (isImportant)
		{
			hasBeenPlayed = true;
		}
		CheckForImportance();
		if (hero != null && hero.currentConversation == GetComponent<Conversation>())
		{
			hero.currentConversation = null;
		}
		if (heroInRange != null)
		{
			heroInRange.interactionText.gameObject.SetActive(true);
		}
		enabled = heroInRange != null;
		if (ending != null)
		{
			ending.DoEnding();
		}
	}

	/// <summary>
	/// Stops at once: no further sentence, event or ending.
	/// </summary>
	public void EndImmediately()
	{
		Hero hero = GetTalkingHero();
		ClearSpeech();
		eventBeingExecuted = null;
		if (hero != null)
		{
			hero.currentConversation = null;
		}
	}

	public void ClearSpeech()
	{
		CancelInvoke("DisplayNextCharacter");
		CancelInvoke("PlayVocalSource");
		SetTalkingPoint(null);
		isWritingSentence = false;
		hurryUp = false;
		currentSentenceIndex = -1;
		currentSentence = null;
		if (currentSpeechBubble != null)
		{
			Destroy(currentSpeechBubble);
			currentSpeechBubble = null;
		}
	}

	/// <summary>
	/// Important lines not yet heard get an exclamation mark above the first speaker; otherwise
	/// any mark is removed.
	/// </summary>
	public void CheckForImportance()
	{
		if (isImportant && !hasBeenPlayed && sentences.Count > 0)
		{
			if (exclamationMark == null)
			{
				GameObject prefab = Hero.GetHero().ui.prefabMaster.exclamationMark;
				// The prefab comes from Resources and is absent where no art is loaded.
				if (prefab != null)
				{
					exclamationMark = ((GameObject)Instantiate(prefab)).GetComponent<ExclamationMark>();
					exclamationMark.transform.parent = transform.parent;
					exclamationMark.talkingPoint = sentences[0].talkingPoint;
				}
			}
		}
		else if (exclamationMark != null)
		{
			Destroy(exclamationMark.gameObject);
			exclamationMark = null;
		}
	}

	/// <summary>
	/// The hero whose current conversation this is, or null.
	/// </summary>
	public Hero GetTalkingHero()
	{
		foreach (Hero hero in Hero.GetHero().ui.gameInfo.heroes)
		{
			if (hero.currentConversation == GetComponent<Conversation>())
			{
				return hero;
			}
		}
		return null;
	}

	/// <summary>
	/// Conversations started from code (OldMan1's reports) may have no hero in range, so this falls
	/// back to the hero in range and then the first hero.
	/// </summary>
	public Hero GetSpeakingHero()
	{
		Hero hero = GetTalkingHero();
		if (hero == null)
		{
			hero = (heroInRange != null) ? heroInRange : Hero.GetHero();
		}
		return hero;
	}
}
