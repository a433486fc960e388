/*
 * Raises the hero's maxSouls by Hero.maxSoulsIncrement with text, sound and 40 sparkles, then
 * advances the old man's conversation after one second.
 */
using UnityEngine;

[ System.Serializable]
public class IncreaseMaxSouls : ConversationEvent {

	public OldMan1 oldMan;
	#region implemented abstract members of ConversationEvent

	public override void ExecuteEvent ( Hero commandingHero )
	{
		oldMan.hero = commandingHero;
		oldMan.hero.maxSouls += Hero.maxSoulsIncrement;

		HeroCollectablesText.UpdateSoulText( oldMan.hero );

		oldMan.hero.ui.vm.PlaySoundEffect( oldMan.maxSoulsIncreasedSound );

		oldMan.hero.ui.maxSoulsIncreasedSparkles.Emit( 40 );

		Invoke( "AdvanceConvo", 1f );
	}

	public void AdvanceConvo() {

		oldMan.conversation.eventBeingExecuted = null;
		oldMan.conversation.Advance();
	}

	#endregion
}
