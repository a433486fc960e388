/*
 * Controls a talking cat character. Init lowers it one unit, stores the hero and activates it.
 * PrepareConversation rebuilds its conversation as a single localized line and, when the hero is
 * addressing it, tilts the head and enables this component. Update straightens the head again
 * whenever that hero has no current conversation.
 */
using UnityEngine;

public class RhinoCat : MonoBehaviour
{
    public AudioSource jumpSound;
    public Conversation conversation;
    public TalkingPoint talkingPoint;
    public GameObject head;
    public Hero hero;
    public GiveLaxativeToBiggunsCC giveLaxativeToBiggunsCC;
    public ParticleSystem jumpParticles;

    public void Init(Hero newHero)
    {
        Vector3 position = base.transform.position;
        position.y -= 1f;
        base.transform.position = position;
        hero = newHero;
        base.gameObject.SetActive(true);
    }

    public void PrepareConversation(bool heroIsTalkingToRhinoCat)
    {
        // Clearing first means repeated calls never stack sentences.
        conversation.sentences.Clear();
        conversation.sentences.Add(CreateSentence(1, LanguageManager.GetString("Cutscene_MrBigguns_Meow")));
        conversation.CheckForImportance();
        if (heroIsTalkingToRhinoCat) {
            Vector3 localEulerAngles = head.transform.localEulerAngles;
            localEulerAngles.z = 27.24f;
            head.transform.localEulerAngles = localEulerAngles;
            GetComponent<RhinoCat>().enabled = true;
        }
    }

    public ConversationSentence CreateSentence(int vocalPlays, string words)
    {
        ConversationSentence conversationSentence = new ConversationSentence();
        conversationSentence.vocalPlays = vocalPlays;
        conversationSentence.words = words;
        conversationSentence.talkingPoint = talkingPoint;
        return conversationSentence;
    }

    public void Update()
    {
        if (hero == null) {
            // Falls back to Hero.GetHero() when no hero was set through Init.
            hero = Hero.GetHero();
        }
        // This reset runs every frame without a conversation, so the tilt set in
        // PrepareConversation lasts only while one is active.
        if (hero.currentConversation == null) {
            Vector3 localEulerAngles = head.transform.localEulerAngles;
            localEulerAngles.z = 0f;
            head.transform.localEulerAngles = localEulerAngles;
        }
    }
}
