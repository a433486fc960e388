/*
 * Drives the elder's dialogue and resets his room. PrepareConversation fills the shared
 * Conversation from two flags. A "well done" line takes priority, then the laxative errand lines,
 * then the default lore lines. The Tell methods replace all lines with one stat-increase message
 * and start it at once. OnEnable rebuilds each spawned vial as a fresh instance and relocks the
 * soul door. OnDisable ends any open speech bubble, turns the talk trigger back on and, if the
 * errand is pending, shows the return-home instruction.
 */
using UnityEngine;
using System.Collections.Generic;

public class OldMan1 : MonoBehaviour 
{
    public Conversation conversation;
    public Hero hero;
    public TalkingPoint talkingPoint;
    public int soulsRequiredToOpenDoor;
    public List<LevelUpVial> vialsSpawned = new List<LevelUpVial>();
    public bool hasIntroducedHimself;
    public GameObject stickTip;
    public LockedBlockTrigger door;
    public GameObject keyholeSoul;
    public GameObject soulDoorExplosionPrefab;
    public int vialsHeroHasConsumed;
    public AudioSource maxSoulsIncreasedSound;
    public GameObject laxativeSpawnPoint;
    public bool sayWellDone;

    public void Init(Hero newHero)
    {
        hero = newHero;
        // One increment of maximum souls is the door's price.
        soulsRequiredToOpenDoor = Hero.maxSoulsIncrement;
        gameObject.SetActive(true);
    }

    public void OnEnable()
    {
        if (hero == null)
        {
            // Falls back on the global hero when enabled before Init has assigned one.
            hero = Hero.GetHero();
        }

        PrepareConversation(false);

        var vialsToRemove = new List<LevelUpVial>();
        var vialsReplacements = new List<LevelUpVial>();
        // Replaces each live vial with a new prefab copy at the same place, with the same parent
        // and type, linked back to this elder. Replacements go to a separate list because
        // vialsSpawned cannot change during the foreach.
        foreach (var vial in vialsSpawned)
        {
            if (vial != null)
            {
                GameObject temp = Instantiate(hero.ui.prefabMaster.levelUpVial, vial.transform.position, Quaternion.identity);
                LevelUpVial tempComponent = temp.GetComponent<LevelUpVial>();
                tempComponent.transform.parent = vial.transform.parent;
                tempComponent.SetVialType(vial.vialType);
                tempComponent.oldMan = GetComponent<OldMan1>();
                vialsReplacements.Add(tempComponent);
                vialsToRemove.Add(vial);
            }
        }

        while (vialsToRemove.Count > 0)
        {
            var vial = vialsToRemove[0];
            vialsSpawned.Remove(vial);
            vialsToRemove.Remove(vial);
            Destroy(vial.gameObject);
        }
        // Drops null entries too, so after this the list holds only the new copies.
        vialsSpawned.Clear();

        foreach (var vial in vialsReplacements)
        {
            vialsSpawned.Add(vial);
        }

        vialsReplacements.Clear();

        // Relocks the door and moves its parent back to its original position if it was opened.
        if (door != null && door.phase != LockedBlockPhase.Locked)
        {
            door.phase = LockedBlockPhase.Locked;
            keyholeSoul.SetActive(true);
            door.transform.parent.position = door.origPosition;
        }
    }

    public void TellHeroAboutMysteryUpgrade(string message)
    {
        conversation.sentences.Clear();
        conversation.isImportant = false;
        conversation.sentences.Add(CreateSentence(6, message));

        hero.currentConversation = conversation;
        conversation.enabled = true;
        conversation.Advance();
    }

    public void TellHeroAboutIncreasedAttackPower(int previousAmount, int newAmount)
    {
        conversation.sentences.Clear();
        conversation.isImportant = false;
        int difference = newAmount - previousAmount;
        // Pluralizes by the difference, e.g. 10 → 13 reads "3 points!" and 10 → 11 reads "1
        // point!".
        conversation.sentences.Add(CreateSentence(5, "Your attack power increased by " + difference + (difference != 1 ? " points!" : " point!")));
       
        hero.currentConversation = conversation;
        conversation.enabled = true;
        conversation.Advance();
    }

    public void TellHeroAboutIncreasedHealth(int previousAmount, int newAmount)
    {
        conversation.sentences.Clear();
        conversation.isImportant = false;
        int difference = newAmount - previousAmount;
        conversation.sentences.Add(CreateSentence(5, "Your maximum health increased by " + difference + (difference != 1 ? " points!" : " point!")));

        hero.currentConversation = conversation;
        conversation.enabled = true;
        conversation.Advance();
    }

    public void Jump()
    {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0f, 200.0f));
    }

    public void SayWellDone()
    {
        sayWellDone = true;
        // Turns off the talk trigger so the hero cannot restart the old lines; the message plays
        // at once via PrepareConversation.
        conversation.GetComponent<CircleCollider2D>().enabled = false;
        PrepareConversation(false);
    }

    public void PrepareConversation(bool heroIsTalkingToOldMan)
    {
        conversation.sentences.Clear();

        if (sayWellDone)
        {
            conversation.sentences.Add(CreateSentence(7, "Well done, hero!  Drink up, drink up!"));
            conversation.isImportant = false;
        }
        else if (hero.ui.homeTownManager.biggunsNeedsLaxative)
        {
            // Once the hero already has the elixir, the elder only asks about it.
            if (hero.ui.homeTownManager.heroHasLaxativeForBigguns)
            {
                conversation.isImportant = false;
                conversation.sentences.Add(CreateSentence(6, LanguageManager.GetString("Mazaar_HaveYouGivenMyElixirToMrBiggunsYet")));
                conversation.sentences.Add(CreateSentence(4, LanguageManager.GetString("Mazaar_NobodyLikesAConstipatedKitty")));
            }
            else
            {
                conversation.isImportant = true;
                if (heroIsTalkingToOldMan)
                {
                    // Fades the collectables instruction text only when the hero is actually
                    // talking and it is showing.
                    if (hero.ui.heroCollectablesInstructions.gameObject.activeSelf)
                    {
                        FadeOutTextAndBackground.ApplyToGameObject(hero.ui.collectablesText.instructionsText.gameObject, gameObject);
                    }
                }
                conversation.sentences.Add(CreateSentence(3, LanguageManager.GetString("Mazaar_MrBiggunsNeedsALaxative")));
                conversation.sentences.Add(CreateSentence(1, LanguageManager.GetString("Mazaar_Again")));
                conversation.sentences.Add(CreateSentence(4, LanguageManager.GetString("Mazaar_WhatsHeEatenThisTime")));
                conversation.sentences.Add(CreateSentence(3, LanguageManager.GetString("Mazaar_OhBotherNevermind")));
                conversation.sentences.Add(CreateSentence(6, LanguageManager.GetString("Mazaar_GiveThisElixirToHim")));
                // Index 4 is the fifth line added above, so the elixir is handed over on that
                // line; reordering these Adds moves the event.
                conversation.sentences[4].conversationEvent = conversation.GetComponent<GiveLaxativeToHero>();
            }
        }
        else
        {
            conversation.sentences.Add(CreateSentence(9, LanguageManager.GetString("Mazaar_LegendSaysTheseDemonsStillThirst")));
            conversation.sentences.Add(CreateSentence(7, LanguageManager.GetString("Mazaar_IfAClusterOfSoulsStartsFollowingYou")));
            conversation.sentences.Add(CreateSentence(7, LanguageManager.GetString("Mazaar_TryTouchingADemon")));
            conversation.isImportant = false;
        }

        // Called after every branch has set isImportant, so the flag is final when checked.
        conversation.CheckForImportance();

        if (sayWellDone)
        {
            // The "well done" line starts at once without waiting for the hero to talk.
            conversation.Advance();
        }
    }

    /// <summary>
    /// vocalPlays is the count passed with each line; every line speaks from this elder's
    /// talkingPoint.
    /// </summary>
    public ConversationSentence CreateSentence(int vocalPlays, string words)
    {
        ConversationSentence sentence = new ConversationSentence();
        sentence.vocalPlays = vocalPlays;
        sentence.words = words;
        sentence.talkingPoint = talkingPoint;
        return sentence;
    }

    public void OnDisable()
    {
        // Resetting the flag makes the next enable show the normal lines again.
        sayWellDone = false;

        if (conversation.currentSpeechBubble != null)
        {
            conversation.EndImmediately();
            conversation.sentences.Clear();
        }
        // The trigger collider that SayWellDone turned off is restored whenever the elder is
        // disabled, so he can be talked to again.
        conversation.GetComponent<CircleCollider2D>().enabled = true;
        
        // Leaving with the errand pending and no elixir in hand shows the return-home instruction,
        // unless other instruction text is already visible.
        if (hero.ui.homeTownManager.biggunsNeedsLaxative && !hero.ui.homeTownManager.heroHasLaxativeForBigguns)
        {
            if (!hero.ui.collectablesText.instructionsText.gameObject.activeSelf)
            {
                hero.ui.collectablesText.SetInstructionText(LanguageManager.GetString("Cutscene_Instructions_ReturnHome"));
                hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
            }
        }
    }
}
