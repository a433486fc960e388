/*
 * Runs a locked door's opening sequence as a phase-driven animation in Update. Unlock records
 * positions, starts a duration0 timer at phase 2, shows the key, plays sounds, writes a combat log
 * line and emits key sparks. When that timer ends, phase 2 hides the key and starts the door
 * sparks, then phase 3 raises the parent 2.66 units over duration3 and disables the component.
 * MoveDoorUpForOldMan skips straight to phase 3 with a 2-second rise.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public class LockedBlockTrigger : MonoBehaviour
{
    [Header("HerColliderProhibitedArea")] public GameObject prohibitedArea;

    public float duration0;

    public float duration1;

    public float duration2;

    public float duration3;

    public SmoothStepHelper ssh;

    public Vector3 origPosition;

    public GameObject key;

    public GameObject keyCover;

    public ParticleSystem sparks;

    public ParticleSystem keySparks;

    /// <summary>
    /// Chooses the Update branch; phases 1 and 2 advance when the timer's endTime passes, and 3 is
    /// the final rise.
    /// </summary>
    public int phase;

    public Hero hero;

    public Vector3 heroOrigPosition;

    public Vector3 keyOrigPosition;

    public Vector3 keyOrigLocalPosition;

    public bool keySparksHaveEmitted = false;

    public AudioSource openingSound;

    public AudioSource keyUnlockingSound;

    public AudioSource keyGoingIntoDoorSound;

    public AudioSource keyAboutToOpenDoorSound;

    public void Unlock(Hero newHero)
    {
        hero = newHero;
        heroOrigPosition = hero.transform.position;
        keyOrigPosition = key.transform.position;
        keyOrigLocalPosition = key.transform.localPosition;
        origPosition = transform.parent.position;
        GetComponent<BoxCollider2D>().enabled = false;

        ssh = SmoothStepHelper.CreateWithDuration(duration0);
        // Starting at phase 2 means Update only waits duration0 before the door sparks and opening
        // sound.
        phase = 2;

        key.transform.localScale = new Vector3(0f, 0f, 1f);
        key.gameObject.SetActive(true);
        enabled = true;
        hero.ui.vm.PlaySoundEffect(keyAboutToOpenDoorSound);

        StringBuilder sb = new StringBuilder();
        sb.Append(LanguageManager.GetString("Combat_YouUsedAKeyAndUnlockedTheDoor"));
        // Swaps the text's color placeholders for rich-text color tags using SmallKey.fontColor.
        sb.Replace("%COLOR_ON%", "<color=" + SmallKey.fontColor + ">");
        sb.Replace("%COLOR_OFF%", "</color>");
        hero.ui.combatLog.AddEntryWithTextures(sb.ToString(), hero.ui.combatLog.doorTexture, null, null);

        EmitKeySparks();

        // Counts toward eventsCompleted only when the current level's room prefab is
        // AttackOfTheZaeries.
        if (hero.levelCreator.currentLevelContainer.GetComponent<LevelCreatorRoom>().prefab ==
            LevelCreatorRoomPrefab.AttackOfTheZaeries)
        {
            hero.eventsCompleted++;
        }

        prohibitedArea.SetActive(false);
    }

    public void Update()
    {
        float percentage = ssh.GetPercentage();
        switch (phase)
        {
            case (1):
                {
                    keyCover.SetActive(true);

                    // The key grows from 0 to 1.176471 while moving from the hero's recorded
                    // position to its own. Its x scale is then overwritten to ease from 1.176471
                    // to 0.95, so at 50% y is about 0.588 and x about 1.063.
                    float scale = Mathf.SmoothStep(0f, 1.176471f, percentage);
                    key.transform.localScale = new Vector3(scale, scale, 1f);

                    key.transform.position =
                        Vector3.Lerp(heroOrigPosition, keyOrigPosition, Mathf.SmoothStep(0f, 1f, percentage));

                    Vector3 scaleUnlocking = key.transform.localScale;
                    scaleUnlocking.x = Mathf.SmoothStep(1.176471f, 0.95f, percentage);
                    key.transform.localScale = scaleUnlocking;

                    if (Time.time >= ssh.endTime)
                    {
                        phase++;
                        ssh = SmoothStepHelper.CreateWithDuration(duration2);
                        hero.ui.vm.PlaySoundEffect(keyGoingIntoDoorSound);
                    }
                    break;
                }
            case (2):
                {
                    if (Time.time >= ssh.endTime)
                    {
                        phase++;
                        ssh = SmoothStepHelper.CreateWithDuration(duration3);
                        key.SetActive(false);
                        keyCover.SetActive(false);
                        // The sparks object is added to the current level before emission is
                        // switched on.
                        hero.levelCreator.AddToCurrentLevel(sparks.gameObject);
                        sparks.enableEmission = true;
                        hero.ui.vm.PlaySoundEffect(openingSound);
                    }
                    break;
                }
            case (3):
                {
                    Vector3 pos = transform.parent.position;
                    // Eases the parent up 2.66 units from origPosition; halfway through, y is
                    // origPosition.y + 1.33.
                    pos.y = Mathf.SmoothStep(origPosition.y, origPosition.y + 2.66f, ssh.GetPercentage());
                    transform.parent.position = pos;
                    if (Time.time >= ssh.endTime)
                    {
                        sparks.enableEmission = false;
                        // Disabling the component stops Update, so the door stays at its raised
                        // height.
                        GetComponent<LockedBlockTrigger>().enabled = false;
                    }

                    break;
                }
        }
    }

    public void EmitKeySparks()
    {
        keySparks.Emit(30);
        keySparksHaveEmitted = true;
        hero.ui.vm.PlaySoundEffect(keyUnlockingSound);
    }

    public void MoveDoorUpForOldMan()
    {
        // hero is set only by Unlock, so it is looked up here when this is called first.
        if (hero == null)
        {
            hero = Hero.GetHero();
        }

        phase = 3;
        // Takes the parent's current position as the start of the rise.
        origPosition = transform.parent.position;
        ssh = SmoothStepHelper.CreateWithDuration(2f);
        hero.levelCreator.AddToCurrentLevel(sparks.gameObject);
        sparks.enableEmission = true;
        hero.ui.vm.PlaySoundEffect(openingSound);
        // Enabling the component lets Update run phase 3.
        GetComponent<LockedBlockTrigger>().enabled = true;
    }
}
