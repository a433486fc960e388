/*
 * Scripted ten-step cutscene in which a spawned Leaper walks up to Lady T, carries her off, and Mr
 * Bigguns jumps after it. GetTotalSequences does setup as well as returning the count: it spawns
 * and pacifies the Leaper and builds its walk target, so it has to run before BeginNextSequence
 * reads leaper or leaperTalkingPoint. BeginNextSequence advances one step per call and plays the
 * matching case. Steps 5 and 9 mark an event as playing and schedule LeaperHasEscaped or
 * BiggunsHasLanded, which clear the flag and call BeginNextSequence again. Step 3 hands Lady T's
 * pose to KidnappingSnatching and KidnappingThrashing, and Finish removes the actors and cancels
 * pending invokes.
 */
using UnityEngine;
using System;

[Serializable]
public class Kidnapping : CutsceneController
{
	public float duration;
    public KidnappingTrigger trigger;
    public NPC ladyT;
    public Leaper leaper;
    public TalkingPoint leaperTalkingPoint;
    /// <summary>
    /// Spawn spot 13 units right of the trigger; step 5 also uses it as the Leaper's exit point and
    /// step 9 as Mr Bigguns' jump target.
    /// </summary>
    public Vector3 leaperSpawnPoint;
    public RhinoCat mrBigguns;
    public SmoothStepHelper ssh;
		
	public override int GetTotalSequences()
	{
        PrefabMaster pm = hero.ui.prefabMaster;

        leaperSpawnPoint = trigger.transform.position + new Vector3(13, 0, 0);
        leaper = Instantiate<GameObject>(pm.leaper, leaperSpawnPoint, Quaternion.identity).GetComponent<Leaper>();
        leaper.cutsceneController = (CutsceneController) GetComponent(typeof(CutsceneController));
        // The Leaper starts with its Leaper and Monster behaviours off and patrolling removed, so
        // it moves only when the cutscene enables its walk.
        leaper.enabled = false;
        leaper.GetComponent<Monster>().enabled = false;
        Destroy(leaper.GetComponent<MonsterIsPatrolling>());
        leaper.gameObject.layer = 10;
        Vector3 myScale = leaper.transform.localScale;
        // Sets x to -1 outright rather than negating it, so the sprite faces left at scale 1
        // whatever x scale the prefab had.
        myScale.x = -1;
        leaper.transform.localScale = myScale;

        // Triples the base speed for the cutscene walks, e.g. 2 becomes 6.
        leaper.GetComponent<Monster>().baseMoveSpeed *= 3;

        hero.levelCreator.AddToCurrentLevel(leaper.gameObject);

        // Walk target placed 2 units right of Lady T; step 5 moves this same object to the spawn
        // point instead of creating another.
        GameObject target = new GameObject();
        target.transform.position = ladyT.transform.position + new Vector3(2f, 0, 0);
        hero.levelCreator.AddToCurrentLevel(target);

        leaper.monsterIsWalkingToTarget.target = target;
        leaper.monsterIsWalkingToTarget.startSpot = leaper.transform.position;
        leaper.monsterIsWalkingToTarget.cutsceneController = leaper.cutsceneController;
        leaper.GetComponent<MonsterIsWalking>().enabled = false;

        leaperTalkingPoint = (TalkingPoint) leaper.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint));

        // Matches cases 0 to 9 in BeginNextSequence.
        return 10;
	}
	
	public override void BeginNextSequence()
	{
        sequence++;

        // Once sequence passes the last index the scene ends; with totalSequences at 10, sequence
        // 10 calls EndScene instead of playing a case.
        if (sequence > totalSequences-1)
        {
            EndScene();
        }     
		else switch (sequence)
        {
            case 0:
                // Heroes are fully healed unless the punishment forbids healing from Lady
                // Tallowmere or the 100-health challenge is active; healthRecovered gains the
                // missing amount, e.g. max 100 and health 70 adds 30.
                if (hero.ui.punisher.finalPunishments.NoHealingFromLadyTallowmere() == false && ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge)
                {
                    foreach (Hero hero in hero.ui.gameInfo.heroes)
                    {
                        hero.stats.healthRecovered += hero.maxHealth - hero.health;
                        hero.health = hero.maxHealth;
                    }
                }

                foreach (Hero hero in hero.ui.gameInfo.heroes)
                {
                    // Zeroing velocity stops heroes sliding while the scene plays.
                    hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }

        		// Parenting the pan anchor to Lady T keeps it on her, 0.4 above her origin.
        		anchor.transform.parent = ladyT.transform;
				anchor.transform.localPosition = new Vector3(0, 0.4f, 0);
				cutscene.PanToTarget(anchor, 6f, 1f);
				cutscene.SetTalkingPoint(ladyT.GetComponent<QuestGiver>().talkingPoint);
                subtitle = LanguageManager.GetString("Cutscene_Tallowmere_HelloHero") + "  " + LanguageManager.GetString("Cutscene_Tallowmere_ImTakingMrBiggunsForAWalk");
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());

                foreach (Hero hero in hero.ui.gameInfo.heroes)
                {
                    hero.GetComponent<ObjectIsFlipping>().FlipTowardsX(ladyT.transform.position.x);                     
                }
                UpdateCutscene();
				break;
			
			case 1:
				// A random upward force of 125 to 135 makes her hop.
				ladyT.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, UnityEngine.Random.Range(125f, 135f)));
                subtitle = LanguageManager.GetString("Cutscene_Tallowmere_Um");
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
                ladyT.GetComponent<ObjectAlwaysFacesHero>().enabled = false;
                ladyT.GetComponent<ObjectIsFlipping>().FlipTowardsX(leaper.transform.position.x);
                // Mr Bigguns turns toward the Leaper one second later, using the Leaper's position
                // at that moment.
                Invoke("FlipKitty", 1);
                			
                // Starts the Leaper's walk toward the target beside Lady T built in
                // GetTotalSequences.
                leaper.monsterIsWalkingToTarget.enabled = true;
                cutscene.isPlayingEvent = true;
                leaper.GetComponent<MonsterIsWalking>().enabled = true;
                UpdateCutscene();
				break;
			
			case 2:
        		// The anchor moves onto the Leaper, keeping its local height but centred
        		// horizontally; it stays parented there through steps 3 and 4.
        		anchor.transform.parent = leaper.transform;
				Vector3 newPos = anchor.transform.localPosition;
				newPos.x = 0f;
				anchor.transform.localPosition = newPos;
				cutscene.PanToTarget(anchor, 5.5f, 0.7f);
                cutscene.rigidbodyJumper.SetRigidbody(leaper.GetComponent<Rigidbody2D>());
                subtitle = LanguageManager.GetString("Cutscene_Leaper_AhLadyTallowmere") + "  " + LanguageManager.GetString("Cutscene_Leaper_ComeHereMyPretty");
                cutscene.SetTalkingPoint(leaperTalkingPoint);
                UpdateCutscene();
				break;

            case 3:
                // Removing Lady T's Rigidbody2D stops physics moving her, so she rides along as a
                // child of the Leaper.
                Destroy(ladyT.GetComponent<Rigidbody2D>());

				// LANDS ONTO LEAPER
                ladyT.transform.parent = leaper.transform;
                // The component stays off until Init has read cutsceneController.ladyT and stored
                // the start and end poses; Init enables it, so cutsceneController must be set
                // before Init.
                KidnappingSnatching kss = gameObject.AddComponent<KidnappingSnatching>();
				kss.enabled = false;
                kss.cutsceneController = (Kidnapping) GetComponent(typeof(Kidnapping));
                kss.Init();

				// BEGIN WRITHING
                ladyT.GetComponent<KidnappingThrashing>().Init();
		
                // Turning off the Leaper and its arm behaviours lets the fixed arm angles below
                // stay in place.
                leaper.enabled = false;
                leaper.leftArm.enabled = false;
                leaper.rightArm.enabled = false;

                Vector3 myEulerAngles = leaper.leftArm.transform.localEulerAngles;
                myEulerAngles.z = 113.6f;
                leaper.leftArm.transform.localEulerAngles = myEulerAngles;

                myEulerAngles = leaper.rightArm.transform.localEulerAngles;
                myEulerAngles.z = 281.0863f;
                leaper.rightArm.transform.localEulerAngles = myEulerAngles;

                // Negative sorting orders on PathDwellers0 draw the arms and blades behind order-0
                // sprites on that layer, with the right blade lowest at -3.
                leaper.leftArm.GetComponent<SpriteRenderer>().sortingLayerName = "PathDwellers0";
                leaper.leftArm.GetComponent<SpriteRenderer>().sortingOrder = -1;
                leaper.rightArm.GetComponent<SpriteRenderer>().sortingLayerName = "PathDwellers0";
                leaper.rightArm.GetComponent<SpriteRenderer>().sortingOrder = -1;
                leaper.leftBlade.GetComponent<SpriteRenderer>().sortingLayerName = "PathDwellers0";
                leaper.leftBlade.GetComponent<SpriteRenderer>().sortingOrder = -2;
                leaper.rightBlade.GetComponent<SpriteRenderer>().sortingLayerName = "PathDwellers0";
                leaper.rightBlade.GetComponent<SpriteRenderer>().sortingOrder = -3;
                cutscene.PanToTarget(anchor, 5.0f, 0.7f);
                cutscene.rigidbodyJumper.SetRigidbody(leaper.GetComponent<Rigidbody2D>());
				subtitle = LanguageManager.GetString("Cutscene_Leaper_HaHaHa") + "  " + LanguageManager.GetString("Cutscene_Leaper_FeelTheWrathOfTheImmobilisingCutscene");
                UpdateCutscene();
                break;

            case 4:
				// The anchor is still a child of the Leaper, so after snapping to Lady T's current
				// position it keeps following the Leaper.
				anchor.transform.position = ladyT.transform.position;
				cutscene.PanToTarget(anchor, 4.75f, 0.6f);
                cutscene.SetTalkingPoint(ladyT.GetComponent<QuestGiver>().talkingPoint);
                subtitle = LanguageManager.GetString("Cutscene_Tallowmere_Help") + "  " + LanguageManager.GetString("Cutscene_Tallowmere_HelpMeHero");
                cutscene.rigidbodyJumper.SetRigidbody(null);
				UpdateCutscene();
				break;
				
			case 5:
				// Empty subtitle leaves this step without text while the Leaper walks off.
				subtitle = "";
                cutscene.isPlayingEvent = true;
                leaper.GetComponent<ObjectIsFlipping>().FlipTowardsX(leaperSpawnPoint.x);
                // Reuses the walk target by moving it to the spawn point, and restarts the walk
                // from the Leaper's current position.
                leaper.monsterIsWalkingToTarget.target.transform.position = leaperSpawnPoint;
                leaper.monsterIsWalkingToTarget.startSpot = leaper.transform.position;
                leaper.monsterIsWalkingToTarget.enabled = true;
                leaper.GetComponent<MonsterIsWalking>().enabled = true;
                cutscene.rigidbodyJumper.SetRigidbody(null);
                // Clearing the controller detaches this walk from the cutscene; the step advances
                // from the LeaperHasEscaped timer 1.5 s later instead.
                leaper.monsterIsWalkingToTarget.cutsceneController = null;
                Invoke("LeaperHasEscaped", 1.5f);
				UpdateCutscene();
				break;

            case 6:
                // Mr Bigguns' TalkingPoint child is looked up here rather than cached like the
                // Leaper's.
                TalkingPoint tp1 = (TalkingPoint)mrBigguns.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint));
                cutscene.SetTalkingPoint(tp1);
                subtitle = LanguageManager.GetString("Cutscene_MrBigguns_Meow1");
                cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.GetComponent<Rigidbody2D>());

                anchor.transform.parent = mrBigguns.transform;
                Vector3 newPos6 = anchor.transform.localPosition;
                newPos6.x = 0;
                anchor.transform.localPosition = newPos6;
                cutscene.PanToTarget(anchor, 4.66f, 0.5f);
                UpdateCutscene();
				break;

			case 7:
				subtitle = LanguageManager.GetString("Cutscene_MrBigguns_Meow2");
                cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.GetComponent<Rigidbody2D>());
                // Turning to x-10 here and to x+10 in step 8 makes Mr Bigguns look left then
                // right, while the second PanToTarget value keeps shrinking, 4.33 then 4.
                mrBigguns.GetComponent<ObjectIsFlipping>().FlipTowardsX(mrBigguns.transform.position.x - 10f);
				cutscene.PanToTarget(anchor, 4.33f, 0.5f);
				UpdateCutscene();
				break;
				
			case 8:
				subtitle = LanguageManager.GetString("Cutscene_MrBigguns_Meow3");
                cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.GetComponent<Rigidbody2D>());
                mrBigguns.GetComponent<ObjectIsFlipping>().FlipTowardsX(mrBigguns.transform.position.x + 10f);
				cutscene.PanToTarget(anchor, 4f, 0.5f);
				UpdateCutscene();
				break;
			
            case 9: 
				subtitle = "";
                cutscene.rigidbodyJumper.SetRigidbody(null);
                cutscene.isPlayingEvent = true;

                // Launches Mr Bigguns toward the Leaper's spawn point with a velocity from
                // BaseballGrenade.GetDesiredVelocity; BiggunsHasLanded advances the scene 1 s
                // later.
                mrBigguns.GetComponent<Rigidbody2D>().velocity = BaseballGrenade.GetDesiredVelocity(mrBigguns.transform.position, leaperSpawnPoint, 0.75f);
                hero = Hero.GetHero();
                hero.ui.vm.PlaySoundEffect(mrBigguns.jumpSound);
                mrBigguns.jumpParticles.Emit(30);

				Invoke("BiggunsHasLanded", 1f);
                UpdateCutscene();
				break;

			default:
				break;
		}
	}
    /// <summary>
    /// Timer callback for step 5: clears the playing-event flag that step set, then moves on.
    /// </summary>
    public void LeaperHasEscaped()
    {
        cutscene.isPlayingEvent = false;
        BeginNextSequence();
    }
    public void BiggunsHasLanded()
    {
        cutscene.isPlayingEvent = false;
        BeginNextSequence();
    }
    /// <summary>
    /// Runs 1 s after step 1: stops Mr Bigguns facing the hero and turns it toward the Leaper.
    /// </summary>
    public void FlipKitty()
    {
        mrBigguns.GetComponent<ObjectAlwaysFacesHero>().enabled = false;
        mrBigguns.GetComponent<ObjectIsFlipping>().FlipTowardsX(leaper.transform.position.x);
    }
	public override void Finish()
	{
        // Both the spawned Leaper and Mr Bigguns are destroyed, and Lady T is marked as caged in
        // the home town.
        Destroy(leaper.gameObject);
        Destroy(mrBigguns.gameObject);
        cutscene.rigidbodyJumper.SetRigidbody(null);
        MyUI.GetUI().homeTownManager.ladyTIsCaged = true;
        // CancelInvoke drops any pending FlipKitty, LeaperHasEscaped or BiggunsHasLanded call,
        // which would otherwise touch the destroyed actors or advance a finished scene.
        CancelInvoke();
	}
}
