/*
 * Runs the laxative handoff in phases. ExecuteEvent sets the home town flag, adds a
 * HeroGotLaxativeCC object to the level and starts phase 0. Phase 0 spawns the laxative at the old
 * man, kinematic and zero-scaled, and enables this component. Update then grows it and moves it to
 * the spawn point over 0.5 s, disables the component and calls phase 1 half a second later. Phase
 * 1 throws the laxative at the hero's itemGet point; on arrival the hero catches it, the scene
 * starts and the conversation advances.
 */
using UnityEngine;

[ System.Serializable]
public class GiveLaxativeToHero : ConversationEvent {

	public Hero hero;
	public OldMan1 oldMan;
	public Laxative laxative;
	public int phase;

	public SmoothStepHelper ssh;

	public HeroGotLaxativeCC heroGotLaxativeCC;


	#region implemented abstract members of ConversationEvent

	public override void ExecuteEvent ( Hero commandingHero )
	{
		hero = commandingHero;
		hero.ui.homeTownManager.heroHasLaxativeForBigguns = true;

		heroGotLaxativeCC = ((GameObject)Instantiate( hero.ui.prefabMaster.heroGotLaxativeCC.gameObject )).GetComponent<HeroGotLaxativeCC>();
		hero.levelCreator.AddToCurrentLevel( heroGotLaxativeCC.gameObject );

		DoPhase();
	}

	public void DoPhase()
	{
		switch( phase )
		{
		case 0:
			laxative = ((GameObject)Instantiate( hero.ui.prefabMaster.laxative, oldMan.transform.position, Quaternion.identity )).GetComponent<Laxative>();
			hero.ui.vm.PlaySoundEffect( laxative.spawnSound );
			// Kinematic so physics does not move it while Update animates it.
			laxative.GetComponent<Rigidbody2D>().isKinematic = true;
            laxative.transform.localScale = Vector3.zero;

			heroGotLaxativeCC.laxative = laxative;

			ssh = SmoothStepHelper.CreateWithDuration( 0.5f );

			hero.levelCreator.AddToCurrentLevel( laxative.gameObject );

			GiveLaxativeToHero giveLaxativeToHero = (GiveLaxativeToHero)GetComponent( typeof( GiveLaxativeToHero ) );
			// Enabling starts Update's phase 0 animation.
			giveLaxativeToHero.enabled = true;
			break;
		case 1:
			laxative.GetComponent<Rigidbody2D>().isKinematic = false;
			float desiredTimeToGetPlayer = 0.75f;
			// Velocity is chosen to reach itemGet in 0.75 s, and the same value schedules the
			// catch.
			laxative.GetComponent<Rigidbody2D>().velocity = BaseballGrenade.GetDesiredVelocity( 
				laxative.transform.position, hero.itemGet.transform.position, desiredTimeToGetPlayer );

			hero.ui.vm.PlaySoundEffect( laxative.throwSound );

			Invoke( "HaveHeroCatchLaxative", desiredTimeToGetPlayer );
			break;
		case 2:
			break;
		}
	}

	public void HaveHeroCatchLaxative()
	{
		// Removing the rigidbody stops the throw so the laxative stays snapped to the hand point.
		Destroy( laxative.GetComponent<Rigidbody2D>() );
		laxative.transform.position = hero.itemGet.transform.position;

		hero.itemGet.DoGetPose();
		heroGotLaxativeCC.StartScene( hero );

		oldMan.conversation.eventBeingExecuted = null;
		oldMan.conversation.Advance();
	}

	public void IncreaseAndDoNextPhase()
	{
		phase ++;
		DoPhase();
	}

	public void Update()
	{
		float per = ssh.GetPercentage();

		float smoothStepPer = Mathf.SmoothStep( 0f, 1f, per );

		switch( phase )
		{
		case 0:
			laxative.transform.position = Vector3.Lerp( oldMan.transform.position, oldMan.laxativeSpawnPoint.transform.position, smoothStepPer );

			// Grows from nothing to a quarter size in x and y while keeping z at 1.
			laxative.transform.localScale = Vector3.Lerp( Vector3.zero, new Vector3( 0.25f, 0.25f, 1f ), smoothStepPer );

			if( ssh.IsDone() )
			{
				// Disabling right after scheduling means phase 1 is queued only once.
				Invoke( "IncreaseAndDoNextPhase", 0.5f );
				GiveLaxativeToHero giveLaxativeToHero = (GiveLaxativeToHero)GetComponent( typeof( GiveLaxativeToHero ) );
				giveLaxativeToHero.enabled = false;
			}
			break;
		case 1:
			break;
		case 2:
			break;
		}
	}

	#endregion
}
