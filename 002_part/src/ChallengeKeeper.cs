/*
 * Fills the keeper's first three sentences with a greeting chosen by local hour and a challenge
 * offer. It then passes the hero to the UI and refreshes the ChallengeManager's breadcrumbs and
 * strings.
 */
using UnityEngine;

public class ChallengeKeeper : MonoBehaviour {
	public Hero hero;
	public Conversation conversation;

	public void PrepareConversation(Hero newHero){
		System.DateTime now = System.DateTime.Now;
		// Hours 6–11 are morning and 12–16 afternoon; anything else, such as 05:30, is evening.
		// The conversation needs at least three sentences.
		if (now.Hour>=6&&now.Hour<12){
			conversation.sentences[0].words = LanguageManager.GetString("Samuel_GoodMorningSir");
		} else if (now.Hour>=12&&now.Hour<17){
			conversation.sentences[0].words = LanguageManager.GetString("Samuel_GoodAfternoonSir");
		} else {
			conversation.sentences[0].words = LanguageManager.GetString("Samuel_GoodEveningSir");
		}
		conversation.sentences[1].words = LanguageManager.GetString("Samuel_CareToParticipateInAChallenge");
		conversation.sentences [2].words = LanguageManager.GetString("Samuel_TakeYourPick")+"  "+LanguageManager.GetString("Samuel_BestOfLuck");


		hero = newHero;
		hero.ui.massiveGui.hero = hero;
		ChallengeManager challengeManager = ChallengeManager.Get ();
		challengeManager.UpdateBreadcrumbs (hero);
		challengeManager.ReapplyLanguageStrings ();
	}
}
