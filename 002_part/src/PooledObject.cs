/*
 * Returns an object to its pool: AddToPool appends this object's component to the poolManager list
 * that matches type, then deactivates it. PoolManager sets both fields when it first instantiates
 * the object, and its Put…AtPosition calls take the object back out.
 */
using UnityEngine;

public class PooledObject : MonoBehaviour
{
    public PoolManager poolManager;
    public PooledObjectType type;

    public void AddToPool()
    {
        switch (type)
        {
            case PooledObjectType.Coin:
                poolManager.coins.Add(gameObject.GetComponent<Coin>());
                break;
            case PooledObjectType.FloatingText:
	            // The floating text's anchor object is switched off separately before the text is
	            // pooled.
	            FloatingText floatingText = gameObject.GetComponent<FloatingText>();
	            floatingText.anchor.gameObject.SetActive(false);
	            poolManager.floatingTexts.Add(floatingText);
                break;
            case PooledObjectType.HealthGlobe:
                poolManager.healthGlobes.Add(gameObject.GetComponent<HealthGlobe>());
                break;
            case PooledObjectType.Soul:
                poolManager.souls.Add(gameObject.GetComponent<Soul>());
                break;
            case PooledObjectType.ZaerieExplosion:
                poolManager.zaerieExplosions.Add(gameObject.GetComponent<ZaerieExplosion>());
                break;
            case PooledObjectType.Heart:
                poolManager.hearts.Add(gameObject.GetComponent<Heart>());
                break;
            // An unmatched type is only logged, and the object is still deactivated below.
            default:
                Debug.LogWarning("Unable to add " + gameObject.name + " to pool", gameObject);
                break;
        }

        // Every path ends here, so a returned object goes inactive until a Put call reactivates
        // it.
        gameObject.SetActive(false);
    }
}
