/*
 * Handles a hero touching a coin that has not been collected. Every living hero receives the
 * coin's value. Only the hero who touched it gets the sound, sparkles, floating text and combat
 * log line, and the coin then returns to its pool. Log lines from pickups that follow each other
 * merge into one running total.
 */
using System.Text;
using UnityEngine;

public class CoinTriggerHandler : MonoBehaviour
{
	public Coin coin;

    public void OnTriggerEnter2D(Collider2D coll)
    {
        ProcessTrigger(coll);
    }

    void ProcessTrigger(Collider2D coll)
    {
        // Stops a second trigger that arrives before the coin is pooled from paying out again.
        if (!this.coin.hasBeenPickedUp)
        {
            if (coll.gameObject.CompareTag("Hero"))
            {
                this.coin.hero = coll.gameObject.GetComponent<Hero>();

                for (int i = 0; i < coin.hero.ui.gameInfo.heroes.Count; i++)
                {
                    Hero hero = coin.hero.ui.gameInfo.heroes[i];

                    // Dead heroes get nothing, but the coin is still pooled below even when no
                    // hero is alive.
                    if (hero.isAlive)
                    {
                        coin.spinSpeed *= 3f;
                        coin.hasBeenPickedUp = true;
                        
                        hero.GiveCoins(coin.value);

                        HeroCollectablesText.UpdateCoinText(hero);

                        // Only the hero whose collider touched the coin gets this feedback; the
                        // other heroes just have their coin count and text updated.
                        if (hero == this.coin.hero)
                        {
                            hero.ui.vm.PlaySoundEffect(this.coin.hero.coinSound);

                            GameObject gameObject = Instantiate(this.coin.pickupSparklesPrefab, transform.position, Quaternion.identity);
                            CoinPickupSparkles sparkles = gameObject.GetComponent<CoinPickupSparkles>();
                            sparkles.Init(hero);

                            StringBuilder coinBonusText = new StringBuilder();	
                            coinBonusText.Append("+");

                            if (coin.value == 1)
                            {
                                coinBonusText.Append(LanguageManager.GetString("Combat_1Coin"));
                            } else {
                                coinBonusText.Append(LanguageManager.GetString("Combat_XCoins"));
                                // The template holds a number placeholder, and for Russian also a
                                // placeholder for the word form that matches the count.
                                coinBonusText.Replace("%NUMBER%", coin.value.ToString());

                                if (LanguageManager.Global.currentLanguage == Language.Russian)
                                {
                                    coinBonusText.Replace("%RUSSIAN_COIN%", LanguageManager.GetRussianCoinStringFromCoins(coin.value));
                                }
                            }
                            
                            // Amounts other than 1 use font size 17; a single coin uses the
                            // standard coin size.
                            FloatingText.CreateFloatingText(transform.position, coinBonusText.ToString(), FloatingText.CoinColor, coin.value != 1 ? 17 : FloatingText.CoinFontSize, hero);

                            // write to combat log
                            CombatLog combatLog = hero.ui.combatLog;
                            // Compares the last log line with the text for this coin alone and
                            // with the text for the running total. After a 3-coin line with
                            // coinsObtained at 3, a 2-coin pickup matches the total, so the count
                            // becomes 5 and that line is edited. Any other last line starts a new
                            // total.
                            bool heroCollectedSingleCoin = combatLog.GetLastEntry() == CreateCombatLogString(coin.value);
                            bool heroCollectedMultipleCoins = combatLog.GetLastEntry() == CreateCombatLogString(combatLog.coinsObtained);

                            if (heroCollectedSingleCoin || heroCollectedMultipleCoins)
                            {
                                combatLog.coinsObtained += coin.value;
                                combatLog.EditLastEntry(CreateCombatLogString(combatLog.coinsObtained));
                            }
                            else 
                            {
                                combatLog.coinsObtained = coin.value;
                                combatLog.AddEntryWithTextures(CreateCombatLogString(combatLog.coinsObtained), combatLog.coinTexture, combatLog.plusTexture, combatLog.coinTexture);
                            }
                        }

						hero.ui.coinIconGlow.Execute();
                    }
                }

                // Returned to the pool once every hero has been handled.
                this.coin.GetComponent<PooledObject>().AddToPool();
            }
        }
    }

    /// <summary>
    /// Uses the singular key for exactly 1; otherwise it fills in the count and, for Russian, the
    /// word form. Colour placeholders become rich-text tags in Coin.fontColor. The same count
    /// always gives the same text, which the merge check depends on.
    /// </summary>
    string CreateCombatLogString(int numberOfCoins)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        
        if (numberOfCoins == 1)
        {
            stringBuilder.Append(LanguageManager.GetString("Combat_YouPickedUp1Coin"));
        }
        else
        {
            stringBuilder.Append(LanguageManager.GetString("Combat_YouPickedUpXCoins"));
            stringBuilder.Replace("%NUMBER%", numberOfCoins.ToString());
            
            if (LanguageManager.Global.currentLanguage == Language.Russian)
            {
                stringBuilder.Replace("%RUSSIAN_COIN%", LanguageManager.GetRussianCoinStringFromCoins(numberOfCoins));
            }
        }
        stringBuilder.Replace("%COLOR_ON%", "<color=" + Coin.fontColor + ">");
        stringBuilder.Replace("%COLOR_OFF%", "</color>");

        return stringBuilder.ToString();
    }
}
