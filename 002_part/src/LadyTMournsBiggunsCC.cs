/*
 * Plays a five-step scene with the freed Lady Tallowmere. The first step pans to her, may heal
 * every hero and turns them toward her. The last step launches her away to the right and schedules
 * EndTheCutscene, which records her return home and ends the scene.
 */
using UnityEngine;

[System.Serializable]
public class LadyTMournsBiggunsCC : CutsceneController {

    public QuestGiver ladyT;

    public override int GetTotalSequences() {
        // This also creates the camera anchor and adds it to the level, so it must run before step
        // 0 moves the anchor.
        hero = Hero.GetHero();
        anchor = new GameObject ();
        hero.levelCreator.AddToCurrentLevel (anchor);
        return 5;
    }

    public override void BeginNextSequence() {
        
        // The increment comes first, so step 0 runs only if sequence began at -1.
        sequence += 1;

        if (sequence > totalSequences - 1) {
            EndScene();
        } else {
            switch (sequence) {
                case 0:
                anchor.transform.position = ladyT.transform.position;
                cutscene.PanToTarget(anchor, 5.5f, 1f);
                cutscene.SetTalkingPoint(ladyT.talkingPoint);
                subtitle = LanguageManager.GetString("LadyTallowmere_ThankYouHero");
                // Healing is skipped under the no-healing punishment or the one-hundred-health
                // challenge. A hero at 70 of 100 gets 30 added to healthRecovered.
                if (!hero.ui.punisher.finalPunishments.NoHealingFromLadyTallowmere() && ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge) {
                    foreach (Hero h in hero.ui.gameInfo.heroes) {
                        h.stats.healthRecovered += (h.maxHealth - h.health);
                        h.health = h.maxHealth;
                    }
                }
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.GetComponent<Rigidbody2D>());
                foreach (Hero h in hero.ui.gameInfo.heroes) {
                    h.GetComponent<ObjectIsFlipping>().FlipTowardsX(ladyT.transform.position.x);
                }
                UpdateCutscene();
                break;
                case 1:
                subtitle = LanguageManager.GetString ("LadyTallowmere_HeDoesntUsually");
                UpdateCutscene();
                break;
                case 2:
                subtitle = LanguageManager.GetString ("LadyTallowmere_CatsHaveMultipleLives");
                UpdateCutscene();
                break;
                case 3:
                subtitle = LanguageManager.GetString ("LadyTallowmere_ImReturningToTownNow");
                UpdateCutscene();
                break;
            case 4:
                subtitle = string.Empty;
                cutscene.SetTalkingPoint ((TalkingPoint)null);
                cutscene.rigidbodyJumper.SetRigidbody ((Rigidbody2D)null);

                // Set LadyT cage free
                ladyT.GetComponent<Rigidbody2D>().position = ladyT.transform.position + new Vector3 (0f, 0.1f, 0f);
                // She is lifted by 0.1 and given the velocity GetDesiredVelocity returns for a
                // target 6 units to her right, with 0.75 as the last argument.
                ladyT.GetComponent<Rigidbody2D>().velocity = BaseballGrenade.GetDesiredVelocity (
                    ladyT.transform.position,
                    ladyT.transform.position + new Vector3 (6f, 0f, 0f),
                    0.75f);
                hero.ui.vm.PlaySoundEffect(ladyT.jumpSound);
                ladyT.GetComponent<ObjectAlwaysFacesHero>().enabled = false;
                ladyT.GetComponent<ObjectIsFlipping>().FlipTowardsX(ladyT.transform.position.x + 50f);

                // ladyT leaves the level
                Invoke("EndTheCutscene", 1.5f);
                // This stays true until EndTheCutscene clears it 1.5 seconds later.
                cutscene.isPlayingEvent = true;

                UpdateCutscene();
                break;
            }
        }
    }

    public void EndTheCutscene() {
        hero.eventsCompleted++;
        cutscene.isPlayingEvent = false;
        hero.ui.homeTownManager.ladyTHasReturnedHomeFromCage = true;
        hero.ui.homeTownManager.showLadyT = true;
        // This moves sequence past step 4, so with five sequences BeginNextSequence calls
        // EndScene.
        BeginNextSequence();
        if (hero.CanSubmitAchievements()) {
            hero.ui.achievementHelper.SendMessage ("TallowmereRescued");
        }
    }

    public override void Finish () {
        Object.Destroy (ladyT.gameObject);
    }
}
