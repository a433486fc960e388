/*
 * Runs an eight-step cutscene that switches between the cat and the caged quest giver as speaker,
 * and ends by pointing the player back home. Each BeginNextSequence call raises sequence by one.
 * It then moves a shared anchor object, pans the camera to it, picks the talking point, turns
 * characters and sets the subtitle before UpdateCutscene. Once sequence passes the last step,
 * EndScene is called instead. Finish then schedules the objective text by name through Invoke.
 */
using System;
using UnityEngine;

[Serializable]
public class GoGetLaxativeFromTownCC : CutsceneController
{
    public QuestGiver ladyT;
    /// <summary>
    /// The anchor is parented to this in steps 1 and 6 and placed 4.5 units below its origin.
    /// </summary>
    public GameObject humanCage;
    public RhinoCat mrBigguns;
    /// <summary>
    /// Only its x position is read, in step 2, to frame the camera between it and the cat.
    /// </summary>
    public GameObject leaperGibs;
    public BoxCollider2D trigger;
    public ExclamationMark exclamationMark;

    public override int GetTotalSequences()
    {
        // Besides returning the count, this sets the home-town flag on every call, so asking for
        // the count also marks that the cat needs the laxative.
        this.hero.ui.homeTownManager.biggunsNeedsLaxative = true;
        return 8;
    }

    public override void BeginNextSequence()
    {
        // Incremented before the switch, so case 0 runs only when sequence held -1 before this
        // call; if totalSequences equals the 8 returned above, the call that raises sequence to 8
        // ends the scene.
        this.sequence++;
        if (this.sequence > this.totalSequences - 1)
        {
            this.EndScene();
        }
        else
        {
            switch (this.sequence)
            {
                case 0:
                    {
                        // The marker object is destroyed as soon as the first step begins.
                        Destroy(this.exclamationMark.gameObject);

                        // Mr Bigguns
                        this.anchor.transform.parent = this.mrBigguns.transform;
                        this.cutscene.PanToTarget(this.anchor, 6f, 0.9f);
                        // The anchor is reparented to the cat and zeroed, so the camera target
                        // sits at the cat's origin and moves with it while parented.
                        this.anchor.transform.localPosition = new Vector3(0f, 0f, 0f);
                        this.subtitle = LanguageManager.GetString("Cutscene_MrBigguns_Meow");

                        // Set flipping
                        ObjectIsFlipping heroFlipper;
                        // Every hero turns toward the cat, and the cat turns toward this
                        // controller's hero; each hero and the cat must carry an ObjectIsFlipping
                        // component.
                        foreach (Hero hero in this.hero.ui.gameInfo.heroes)
                        {
                            heroFlipper = hero.GetComponent (typeof(ObjectIsFlipping)) as ObjectIsFlipping;
                            heroFlipper.FlipTowardsX (this.mrBigguns.transform.position.x);
                        }
                        ObjectIsFlipping catFlipper = this.mrBigguns.GetComponent<ObjectIsFlipping>();
                        catFlipper.FlipTowardsX(this.hero.transform.position.x);
                        // The cat needs a child named TalkingPoint holding a TalkingPoint
                        // component; its Rigidbody2D goes to the jumper until step 1 clears it
                        // with null.
                        this.cutscene.SetTalkingPoint((this.mrBigguns.transform.Find("TalkingPoint").GetComponent (typeof(TalkingPoint)) as TalkingPoint));
                        this.cutscene.rigidbodyJumper.SetRigidbody(this.mrBigguns.GetComponent<Rigidbody2D>());

                        this.UpdateCutscene();
                        break;
                    }
                case 1:
                    {
                        // The anchor moves under the cage, 4.5 units below its origin; step 6
                        // repeats this placement to bring the camera back.
                        this.anchor.transform.parent = this.humanCage.transform;
                        this.anchor.transform.localPosition = new Vector3(0f, -4.5f, 0f);
                        this.cutscene.PanToTarget(this.anchor, 7f, 1f);
                        this.cutscene.SetTalkingPoint(this.ladyT.talkingPoint);
                        this.subtitle = LanguageManager.GetString("Cutscene_Tallowmere_OhHeroThereYouAre");
                        this.cutscene.rigidbodyJumper.SetRigidbody(null);

                        // Set flipping
                        ObjectIsFlipping heroFlipper;
                        foreach (Hero hero in this.hero.ui.gameInfo.heroes)
                        {
                            heroFlipper = hero.GetComponent (typeof(ObjectIsFlipping)) as ObjectIsFlipping;
                            heroFlipper.FlipTowardsX (this.ladyT.transform.position.x);
                        }
                        this.UpdateCutscene();
                        break;
                    }
                case 2:
                    this.subtitle = LanguageManager.GetString("Cutscene_Tallowmere_MrBiggunsManagedToKill");

                    // Make the questgiver stare off into space
                    ObjectAlwaysFacesHero ladyFacing = this.ladyT.GetComponent<ObjectAlwaysFacesHero>();
                    // The facing component is switched off, then the quest giver is turned toward
                    // a point 10 units further along positive x; step 6 switches facing back on.
                    ladyFacing.enabled = false;
                    ObjectIsFlipping ladyFlipper = this.ladyT.GetComponent<ObjectIsFlipping>();
                    ladyFlipper.FlipTowardsX(this.ladyT.transform.position.x + 10f);

                    // The anchor goes to the midpoint of the cat and a point at the gibs' x, 2
                    // units above the cat: with the cat at (0, 0, 0) and the gibs at x 10 it lands
                    // at (5, 1, 0). This is a world position, though the anchor is still parented
                    // to the cage from step 1.
                    this.anchor.transform.position = (this.mrBigguns.transform.position + new Vector3(this.leaperGibs.transform.position.x, this.mrBigguns.transform.position.y + 2f, this.mrBigguns.transform.position.z)) * 0.5f;

                    this.cutscene.PanToTarget(this.anchor, 6f, 1f);
                    this.UpdateCutscene();
                    break;
                case 3:
                    {
                        this.subtitle = LanguageManager.GetString("Cutscene_Tallowmere_ButThenMrBiggunsAte");

                        // Set flipping
                        ObjectIsFlipping heroFlipper;
                        foreach (Hero hero in this.hero.ui.gameInfo.heroes)
                        {
                            heroFlipper = hero.GetComponent (typeof(ObjectIsFlipping)) as ObjectIsFlipping;
                            heroFlipper.FlipTowardsX (this.mrBigguns.transform.position.x);
                        }
                        this.UpdateCutscene();
                        break;
                    }
                case 4:
                    this.subtitle = LanguageManager.GetString("Cutscene_Tallowmere_BadMrBigguns");
                    // The anchor goes onto the cat's current world position; step 5 pans to the
                    // same unmoved anchor with different pan values.
                    this.anchor.transform.position = this.mrBigguns.transform.position;
                    this.cutscene.PanToTarget(this.anchor, 5f, 0.33f);
                    this.UpdateCutscene();
                    break;
                case 5:
                    {
                        this.subtitle = LanguageManager.GetString("Cutscene_MrBigguns_Meow");
                        ObjectIsFlipping catFlipper = this.mrBigguns.GetComponent<ObjectIsFlipping>();
                        catFlipper.FlipTowardsX(this.hero.transform.position.x);
                        this.cutscene.SetTalkingPoint((this.mrBigguns.transform.Find("TalkingPoint").GetComponent (typeof(TalkingPoint)) as TalkingPoint));
                        this.cutscene.rigidbodyJumper.SetRigidbody(this.mrBigguns.GetComponent<Rigidbody2D>());
                        this.cutscene.PanToTarget(this.anchor, 4.1f, 0.75f);
                        this.UpdateCutscene();
                        break;
                    }
                case 6:
                    {
                        // Lady T with cage back to normal
                        ObjectAlwaysFacesHero ladyFacesHero = this.ladyT.GetComponent<ObjectAlwaysFacesHero>();
                        // Reverses the step 2 change so the quest giver faces the hero again.
                        ladyFacesHero.enabled = true;
                        this.cutscene.SetTalkingPoint(this.ladyT.talkingPoint);
                        this.subtitle = LanguageManager.GetString("Cutscene_Tallowmere_CouldYouAsk");

                        // Set flipping
                        ObjectIsFlipping flipper;
                        foreach (Hero hero in this.hero.ui.gameInfo.heroes)
                        {
                            flipper = hero.GetComponent (typeof(ObjectIsFlipping)) as ObjectIsFlipping;
                            flipper.FlipTowardsX (this.ladyT.transform.position.x);
                        }
                        // The same variable is reused so the cat also turns toward the quest giver
                        // after every hero does.
                        flipper = (this.mrBigguns.GetComponent (typeof(ObjectIsFlipping)) as ObjectIsFlipping);
                        flipper.FlipTowardsX(this.ladyT.transform.position.x);

                        this.anchor.transform.parent = this.humanCage.transform;
                        this.anchor.transform.localPosition = new Vector3(0f, -4.5f, 0f);
                        this.cutscene.PanToTarget(this.anchor, 7f, 1f);
                        this.UpdateCutscene();
                        break;
                    }
                case 7:
                    // The final subtitle joins two strings with two spaces between them.
                    this.subtitle = LanguageManager.GetString("Cutscene_Tallowmere_PleaseHurry") + "  " + LanguageManager.GetString("Cutscene_Tallowmere_ThisCageIsUncomfortable");
                    this.UpdateCutscene();
                    break;
                default: break;
            }
        }
    }

    public override void Finish()
    {
        // Unity's Invoke finds the method by its name string, so this text must match
        // UpdateObjective. The delay is twice the quick cutscene duration plus 0.25 s, for example
        // 1.25 s if that duration were 0.5.
        this.Invoke("UpdateObjective", BigBlackScreenOverlay.quickCutsceneDuration * 2f + 0.25f);
        FlagBanner.RespawnMobs(this.hero);
    }

    public void UpdateObjective()
    {
        // Sets the instruction text to the return-home line and switches its background from blue
        // to black.
        this.hero.ui.collectablesText.SetInstructionText(LanguageManager.GetString("Cutscene_Instructions_ReturnHome"));
        this.hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
    }
}
