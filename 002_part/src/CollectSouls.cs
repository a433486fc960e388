/*
 * Runs in two passes, chosen by soulsTransferred. The first pass captures the old man's
 * soulsRequiredToOpenDoor and raises it for next time. It then drains that many souls from the
 * hero one by one, each flying to the stick tip. The next pass sends the same count from the stick
 * tip to the keyhole. After that it explodes the keyhole soul, opens the door and advances the old
 * man's conversation. The two counters carry the count between passes, and every step is chained
 * through Invoke by method name.
 */
using UnityEngine;

[ System.Serializable]
public class CollectSouls : ConversationEvent
{
    public Hero hero;
    public OldMan1 oldMan;
    public GameObject soulPrefab;
    public int soulsToTransfer;
    public int soulsTransferred;
    public GameObject keyhole;

    public bool objectAlwaysFacesHero;


    #region implemented abstract members of ConversationEvent

    public override void ExecuteEvent ( Hero commandingHero )
    {
        hero = commandingHero;

        // A nonzero count left by the first pass means the souls are already held and must go to
        // the door.
        if( soulsTransferred > 0 )
        {
            TransferSoulsToDoor();
        }
        else
        {
            // Captured before the increment, so this pass uses the old requirement.
            soulsToTransfer = oldMan.soulsRequiredToOpenDoor;
            oldMan.soulsRequiredToOpenDoor += Hero.maxSoulsIncrement;

            CollectSoulFromHero();
        }
    }

    #endregion

    public void CollectSoulFromHero()
    {
        GameObject newSoulGameObject = (GameObject)Instantiate( soulPrefab, hero.transform.position, Quaternion.identity );
        SoulForOldMan newSoul = newSoulGameObject.GetComponent<SoulForOldMan>();
        newSoul.target = oldMan.stickTip;

        hero.souls--;
        HeroCollectablesText.UpdateSoulText( hero );

        // The check follows the transfer, so one soul moves even when the requirement was 0.
        soulsToTransfer--;
        soulsTransferred ++;

        if( soulsToTransfer > 0 )
        {
            // The delay spreads a full load over GetSeconds(): with maxSouls 20 it is 2 s / 20 =
            // 0.1 s per soul, and with 60 it is 3 s / 60 = 0.05 s.
            Invoke( "CollectSoulFromHero", GetSeconds() / hero.maxSouls );
        }
        else
        {
            Invoke( "Advance", 0.5f );
        }
    }

    /// <summary>
    /// Gives 0.1 s per max soul up to 30, so 30 gives 3 s, and caps at 3 s above that.
    /// </summary>
    public float GetSeconds()
    {
        float seconds = 0f;

        if( hero.maxSouls <= 30 )
        {
            seconds = 0.1f * hero.maxSouls;
        }
        else
        {
            seconds = 3f;
        }

        return seconds;
    }

    public void TransferSoulsToDoor()
    {
        // Reverses direction: the souls just collected become the batch to send to the door.
        soulsToTransfer = soulsTransferred;
        soulsTransferred = 0;

        // Turns off ObjectAlwaysFacesHero so it does not undo the flip toward the door.
        objectAlwaysFacesHero = false;
        SetObjectAlwaysFacesHero();

        // A non-negative x scale means the old man must flip first, and the 0.4 s wait lets that
        // finish before the first soul.
        if( oldMan.transform.localScale.x >= 0f )
        {
            oldMan.GetComponent< ObjectIsFlipping>().FlipToNegative();

            Invoke( "TransferSoulToDoor", 0.4f );
        }
        else
        {
            TransferSoulToDoor();
        }
    }

    public void TransferSoulToDoor()
    {
        GameObject newSoulGameObject = (GameObject)Instantiate( soulPrefab, oldMan.stickTip.transform.position, Quaternion.identity );
        SoulForOldMan newSoul = newSoulGameObject.GetComponent<SoulForOldMan>();
        newSoul.target = keyhole;

        soulsToTransfer--;
        soulsTransferred ++;

        if( soulsToTransfer > 0 )
        {
            Invoke( "TransferSoulToDoor", GetSeconds() / hero.maxSouls );
        }
        else
        {
            // Stored now but applied only by the SetObjectAlwaysFacesHero call at 3 s.
            objectAlwaysFacesHero = true;

            // The sequence runs explosion at 1 s, door at 2 s, then facing restored and the
            // conversation advanced together at 3 s.
            Invoke( "ExplodeSouls", 1f );
            Invoke( "OpenDoor", 2f );

            Invoke( "SetObjectAlwaysFacesHero", 3f );

            Invoke( "Advance", 3f );
        }
    }

    public void ExplodeSouls()
    {
        oldMan.keyholeSoul.SetActive( false );

        Instantiate( oldMan.soulDoorExplosionPrefab, oldMan.keyholeSoul.transform.position, Quaternion.identity );
    }

    public void OpenDoor()
    {
        oldMan.door.MoveDoorUpForOldMan();
    }

    public void SetObjectAlwaysFacesHero()
    {
        oldMan.GetComponent<ObjectAlwaysFacesHero>().enabled = objectAlwaysFacesHero;
    }

    public void Advance()
    {
        oldMan.conversation.eventBeingExecuted = null;
        oldMan.conversation.Advance();
    }
}
