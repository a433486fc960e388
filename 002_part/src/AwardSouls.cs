/*
 * As a conversation event, marks the flag banner the hero is holding as turned in and may send
 * achievement messages. It then re-equips an item and lifts the banner's sprite sorting order.
 * Souls are awarded on a 0.1 s stagger, and a later Finish step throws a small key at the hero and
 * advances the hero's current conversation. Invoke looks methods up by string, so AwardSoul and
 * Finish must keep their names.
 */
using UnityEngine;

[System.Serializable]
public class AwardSouls : ConversationEvent
{
    public Hero hero;
    public int soulsToAward;
    public GameObject soulPrefab;

    #region implemented abstract members of ConversationEvent

    public override void ExecuteEvent( Hero commandingHero )
    {
        hero = commandingHero;

        FlagBanner flagBanner = hero.inventory.equippedItem.GetComponent<FlagBanner>();

        flagBanner.hasBeenTurnedIn = true;

        if( hero.CanSubmitAchievements() )
        {
            hero.ui.achievementHelper.SendMessage( "FlagFetched" );

            // FlagRunner is sent only when the banner's respawnsTriggered is exactly 1.
            if( flagBanner.respawnsTriggered == 1 )
            {
                Debug.Log( "FlagRunner Get" );
                hero.ui.achievementHelper.SendMessage( "FlagRunner" );
            }
        }

        // Restores the item held before the flag when it still exists; otherwise equips the first
        // item, then the last item with the second argument true.
        if( hero.inventoryItemHeldBeforePickingUpFlag != null
            && hero.inventoryItemHeldBeforePickingUpFlag.gameObject != null ) {

            hero.inventory.Equip( hero.inventoryItemHeldBeforePickingUpFlag.gameObject, true );
        }
        else {
            hero.inventory.Equip( hero.inventory.items[ 0 ].gameObject, false );
            hero.inventory.Equip( hero.inventory.items[ hero.inventory.items.Count - 1 ].gameObject, true );
        }

        hero.flagsTurnedIn++;

        if( flagBanner != null ) {

            foreach( SpriteRenderer spriteRenderer in flagBanner.transform.GetComponentsInChildren< SpriteRenderer>() ) {

                SpriteRenderer _spriteRenderer = spriteRenderer.GetComponent< SpriteRenderer >();

                // Adds to the current order, scaled by flags turned in: on the third flag each
                // renderer gains 15.
                _spriteRenderer.sortingOrder += hero.flagsTurnedIn * 5;
            }
        }

        for( int i = 0; i < soulsToAward; i++ ) {

            // With soulsToAward = 5, souls fire at 0, 0.1, 0.2, 0.3 and 0.4 s.
            Invoke( "AwardSoul", i * 0.1f );
        }

        // Finish lands one second after the last stagger slot, for example at 1.5 s for 5 souls,
        // so every soul is out first.
        Invoke( "Finish", ( 0.1f * soulsToAward ) + 1f );
    }

    #endregion

    public void AwardSoul()
    {
        // Each call puts one soul per hero in gameInfo.heroes, so the total is soulsToAward times
        // the hero count.
        foreach( Hero awardedHero in hero.ui.gameInfo.heroes )
        {
            hero.ui.poolManager.PutSoulAtPosition( transform.position, awardedHero );
        }
    }

    public void Finish()
    {
        hero.eventsCompleted++;
        GameObject smallKey = (GameObject)Instantiate( hero.ui.prefabMaster.smallKey, transform.position, Quaternion.identity );
        smallKey.GetComponent<SmallKey>().Init( hero );
        smallKey.GetComponent<Rigidbody2D>().velocity = BaseballGrenade.GetDesiredVelocity( transform.position, hero.transform.position, 0.75f );

        // Cleared before Advance so the conversation no longer treats this event as running.
        hero.currentConversation.eventBeingExecuted = null;
        hero.currentConversation.Advance();
    }
}
