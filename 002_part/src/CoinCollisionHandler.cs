/*
 * Plays the coin's hit sound on a block bump, then removes itself and has the coin attach a fresh
 * handler 0.3 seconds later, so bumps in between stay silent.
 */
using UnityEngine;

public class CoinCollisionHandler : MonoBehaviour
{
	public Coin coin;

    public void OnCollisionEnter2D(Collision2D coll)
    {
        if (this.coin != null)
        {
            if (this.coin.canPlaySound)
            {
                if (coll.gameObject.CompareTag("Block"))
                {
                    if (this.coin.spriteRenderer.isVisible && !this.coin.hasBeenPickedUp)
                    {
                        this.coin.hero.ui.vm.PlaySoundEffect(this.coin.hitBlockSound);
                        
                        this.coin.Invoke("AddCollisionHandler", 0.3f);
                        
                        Destroy(this);
                    }
                }
            }
        }
    }
}
