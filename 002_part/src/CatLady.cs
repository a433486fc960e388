/*
 * Builds the cat lady's spoken lines from current game state. PrepConvo finds the hero if none is
 * set, empties the shared Conversation, then fills it from exactly one of four branches. Those
 * branches depend on the Tallowmere cage flags, the hero's equipped weapon and the kitten basket's
 * rows. Every line goes through CreateSentence, so each carries this component's talkingPoint.
 */
using UnityEngine;

public class CatLady : MonoBehaviour {
	public Conversation conversation;
	public Hero hero;
	public TalkingPoint talkingPoint;
	public PixelKittenBasket basket;

	/// <summary>
	/// Negating the x scale mirrors the object horizontally; a second call would flip it back.
	/// </summary>
	public void Awake(){
		Vector3 newScale = transform.localScale;
		newScale.x *= -1;
		transform.localScale = newScale;
	}

	/// <summary>
	/// Packs a localized string and its vocalPlays count into a new sentence, always attached to
	/// this component's talkingPoint.
	/// </summary>
	public ConversationSentence CreateSentence(int vocalPlays, string words){
		ConversationSentence sentence = new ConversationSentence ();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}

	/// <summary>
	/// Clearing first stops PrepConvo from appending onto an earlier run's lines; hasBeenPlayed is
	/// reset so the conversation counts as unplayed again.
	/// </summary>
	public void ResetConversation(){
		conversation.sentences.Clear ();
		if (conversation.exclamationMark != null){
			Destroy (conversation.exclamationMark.gameObject);
		}
		conversation.hasBeenPlayed = false;
	}

	/// <summary>
	/// Branch order decides the outcome. With the lady home, no such weapon and 3 top-row kittens,
	/// control reaches the four-line fallback.
	/// </summary>
	public void PrepConvo(){
		if (hero==null){
			hero = Hero.GetHero ();
		}
		ResetConversation ();

		#region Shrouded Swamp Rescue
		HomeTownManager homeTownManager = hero.ui.homeTownManager;
		// True while she is caged, or after she escaped but before she returned home.
		if (homeTownManager.ladyTIsCaged || (homeTownManager.ladyTHasEscapedFromCage&&!homeTownManager.ladyTHasReturnedHomeFromCage)){
			conversation.sentences.Add (CreateSentence (8, LanguageManager.GetString("Esmerelda_AwwIsLadyTallowmereNotHere")));
			// Only the bottom row is checked here to choose between the offer and the no-kittens
			// lines.
			if (basket.bottomRowKittens.Count>0){
				conversation.sentences.Add (CreateSentence (6, LanguageManager.GetString("Esmerelda_YouCouldAlwaysSacrificeAKittenInstead")));
			} else {
				conversation.sentences.Add (CreateSentence (6, LanguageManager.GetString("Esmerelda_AndTheresNoMoreKittensToSacrifice")));
				conversation.sentences.Add (CreateSentence (3, LanguageManager.GetString("Esmerelda_SuchAPity")));
			}
		} else if (hero.inventory.equippedItem.GetComponent<MrBiggunsWeapon>()!=null) {
			conversation.sentences.Add (CreateSentence (6, LanguageManager.GetString("Esmerelda_MrBiggunsSoGoodToSeeYou")));
			conversation.sentences.Add (CreateSentence (10, LanguageManager.GetString("Esmerelda_YourKittensAreSafeAndSoundUpHere")));
		} else if (basket.topRowKittens.Count==4) {
			conversation.sentences.Add (CreateSentence (3, LanguageManager.GetString("Esmerelda_LifeGettingYouDown")));
			conversation.sentences.Add (CreateSentence (3, LanguageManager.GetString("Esmerelda_DyingTooOften")));
			conversation.sentences.Add (CreateSentence (5, LanguageManager.GetString("Esmerelda_SacrificeAKittenForPlus10MaxHealth")));
			conversation.sentences.Add (CreateSentence (6, LanguageManager.GetString("Esmerelda_TheMoreYouKillTheEasier")));
			conversation.sentences.Add (CreateSentence (6, LanguageManager.GetString("Esmerelda_NoOneWillJudgeYouUpHere")));
			conversation.sentences.Add (CreateSentence (6, LanguageManager.GetString("Esmerelda_HoweverEachSacrificeWillDamnYou")));
			conversation.sentences.Add (CreateSentence (7, LanguageManager.GetString("Esmerelda_KeepThisInMind")));
			conversation.sentences.Add (CreateSentence (6, LanguageManager.GetString("Esmerelda_ForTheGreatestRewardThough")));
		}
		#endregion
		else {
			conversation.sentences.Add (CreateSentence (4, LanguageManager.GetString("Esmerelda_ThatFeelsBetterDoesntIt")));
			conversation.sentences.Add (CreateSentence (4, LanguageManager.GetString("Esmerelda_YourSecretsSafeWithMe")));
			conversation.sentences.Add (CreateSentence (5, LanguageManager.GetString("Esmerelda_IllCleanTheMessUpLater")));
			conversation.sentences.Add (CreateSentence (6, LanguageManager.GetString("Esmerelda_KittensGoWellWithGarlic")));
		}
	}
}
