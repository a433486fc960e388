/*
 * Drops a super heart on the hero unless the one hundred health challenge is active or no one is
 * injured. Finish runs 0.35 s later. For an apparition, it disables the parent and grandparent
 * colliders, marks the apparition as talked to, floats it upward and plays its fade sound. It then
 * advances the hero's current conversation or, failing that, the Conversation on the parent.
 */
using UnityEngine;


[ System.Serializable]
public class HealHero : ConversationEvent {

	public Hero hero;

	public bool isForApparition;

	#region implemented abstract members of ConversationEvent

	public override void ExecuteEvent ( Hero commandingHero )
	{
		hero = commandingHero;

		//don't give super hearts to heroes in the one hundred health challenge... might conflict with their win flag.
		if ((ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge)
			&& hero.ui.gameInfo.SomeoneIsInjured ()) {
			GiveSuperHeart (hero);
		}

		Invoke( "Finish", 0.35f );
	}

	#endregion

	public static void GiveSuperHeart(Hero newHero) {

		Hero hero = newHero;

		bool humanCheatsActive = false;
		// HealPlease is sent only at exactly 1 health, with an achievement backend present and the
		// cheat console hidden.
		if ((hero.ui.steamManager != null || Game.IsSignedIntoGameCenter || LocalAchievementManager.Get() != null || humanCheatsActive) && 
			!hero.ui.devConsole.cheatLines.gameObject.activeSelf && 
			hero.health == 1) {
			hero.ui.achievementHelper.SendMessage("HealPlease");	
		}

		// Taken from the pool far off, then moved onto the hero only after its collider is off and
		// it is flagged super.
		Heart heart = hero.ui.poolManager.PutHeartAtPosition( new Vector3( -1000f, -1000f, 0f ) );
		heart.physicalCircleCollider.enabled = false;
		heart.isSuperHeart = true;
		heart.transform.position = hero.transform.position;
	}

	public void Finish()
	{
		if( isForApparition )
		{
			CircleCollider2D apparitionCollider = (CircleCollider2D) transform.parent.GetComponent( typeof( CircleCollider2D ) );
			apparitionCollider.enabled = false;

			QuestGiverApparition questGiverApparition = (QuestGiverApparition) transform.parent.parent.GetComponent( typeof( QuestGiverApparition ) );
			questGiverApparition.hasBeenTalkedTo = true;
			// Negative gravity scale makes the apparition accelerate upward.
			transform.parent.parent.GetComponent<Rigidbody2D>().gravityScale = -0.4f;

			BoxCollider2D apparitionParent = (BoxCollider2D) transform.parent.parent.GetComponent( typeof( BoxCollider2D ) );
			apparitionParent.enabled = false;

				hero.ui.vm.PlaySoundEffect( questGiverApparition.fadeSound );
		}

		Conversation convo = null;
		// Prefers the hero's conversation and falls back to a Conversation on the parent.
		if( hero != null 
		   && hero.currentConversation != null ) {
			convo = hero.currentConversation;
		}
		else
		{
			convo = (Conversation) this.transform.parent.GetComponent( typeof( Conversation ) );
		}

		convo.eventBeingExecuted = null;

			convo.Advance();
	}
}
