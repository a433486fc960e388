/*
 * Recycles frequently spawned objects through one list per type. Each Put…AtPosition call takes
 * the first pooled instance if there is one. Otherwise it instantiates the prefab from
 * hero.ui.prefabMaster, attaches a PooledObject tagged with the type and this manager, and
 * initialises the new object. PooledObject.AddToPool later returns the object to its list and
 * deactivates it. hero must be assigned before any Put call. GetOgreBottle instead loads its
 * prefab through Resources and attaches no PooledObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour
{
	public static PoolManager Global;
	public Hero hero;

	/// <summary>
	/// The lists hold returned, inactive objects. Taking from index 0 while AddToPool appends at
	/// the end reuses them in first-in, first-out order.
	/// </summary>
	public List<Coin> coins = new List<Coin>();
	public List<HealthGlobe> healthGlobes = new List<HealthGlobe>();
	public List<Heart> hearts = new List<Heart>();
	public List<Soul> souls = new List<Soul>();
	public List<FloatingText> floatingTexts = new List<FloatingText>();
	public List<ZaerieExplosion> zaerieExplosions = new List<ZaerieExplosion>();
	public List<OgreBottle> ogreBottles = new List<OgreBottle>();

	void Awake()
	{
		Global = this;
	}

	public OgreBottle GetOgreBottle()
	{
		OgreBottle ogreBottle;
		if (ogreBottles.Count > 0)
		{
			// A pooled bottle is returned exactly as it was stored, with no position, Init or
			// activation done here.
			ogreBottle = ogreBottles[0];
			ogreBottles.RemoveAt(0);
		}
		else
		{
			GameObject ogreBottleObject = (GameObject) Resources.Load("Prefabs/OgreBottle");
			ogreBottleObject = Instantiate(ogreBottleObject);
			ogreBottle = ogreBottleObject.GetComponent<OgreBottle>();
		}

		return ogreBottle;
	}

	public Heart PutHeartAtPosition(Vector3 v)
	{
		Heart newHeart = null;

		if (hearts.Count > 0)
		{
			newHeart = hearts[0];
			hearts.RemoveAt(0);

			// Unity's null check catches a heart destroyed while pooled. That entry is discarded
			// and a fresh one is instantiated.
			if (newHeart && newHeart.transform)
			{
				newHeart.transform.position = v;
					
				newHeart.Init(hero);
				newHeart.gameObject.SetActive(true);

				return newHeart;
			}
			else
			{
				return _InstatiateHeart(v);
			}
		}
		else
		{
			return _InstatiateHeart(v);
		}
	}

	private Heart _InstatiateHeart(Vector3 v)
	{
		GameObject heartObject = Instantiate(hero.ui.prefabMaster.heart);

		PooledObject heartPooledObject = heartObject.AddComponent<PooledObject>();
		heartPooledObject.type = PooledObjectType.Heart;
		// Hearts, globes, explosions, texts and souls are parented under this manager, while coins
		// are not.
		heartPooledObject.transform.parent = transform;
		heartPooledObject.poolManager = this;
		heartPooledObject.transform.position = v;

		Heart newHeart = heartPooledObject.gameObject.GetComponent<Heart>();
		newHeart.Init(hero);

		return newHeart;
	}

	public HealthGlobe PutHealthGlobeAtPosition(Vector3 v)
	{
		HealthGlobe newHealthGlobe = null;
		if (healthGlobes.Count > 0)
		{
			newHealthGlobe = healthGlobes[0];
			healthGlobes.RemoveAt(0);
			// Unlike hearts and coins, a pooled globe is used without checking whether it was
			// destroyed.
			newHealthGlobe.transform.position = v;

			newHealthGlobe.Init(hero);
			newHealthGlobe.gameObject.SetActive(true);

			return newHealthGlobe;
		}
		else
		{
			GameObject healthGlobeObject = Instantiate(hero.ui.prefabMaster.healthGlobe);

			PooledObject healthGlobePooledObject = healthGlobeObject.AddComponent<PooledObject>();
			healthGlobePooledObject.type = PooledObjectType.HealthGlobe;
			healthGlobePooledObject.transform.parent = transform;
			healthGlobePooledObject.poolManager = this;
			healthGlobePooledObject.transform.position = v;

			newHealthGlobe = healthGlobePooledObject.gameObject.GetComponent<HealthGlobe>();
			newHealthGlobe.Init(hero);

			return newHealthGlobe;
		}
	}

	public ZaerieExplosion PutZaerieExplosionAtPosition(Vector3 v)
	{
		ZaerieExplosion newZaerieExplosion = null;
		if (zaerieExplosions.Count > 0)
		{
			newZaerieExplosion = zaerieExplosions[0];
			zaerieExplosions.RemoveAt(0);

			newZaerieExplosion.transform.position = v;
			// Here activation comes before Init, whereas hearts, globes and souls call Init first
			// and activate afterwards.
			newZaerieExplosion.gameObject.SetActive(true);

			newZaerieExplosion.Init(hero);

			return newZaerieExplosion;
		}
		else
		{
			GameObject zaerieExplosionObject = Instantiate(hero.ui.prefabMaster.zaerieExplosion);
			
			PooledObject zaerieExplosionPooledObject = zaerieExplosionObject.AddComponent<PooledObject>();
			zaerieExplosionPooledObject.type = PooledObjectType.ZaerieExplosion;
			zaerieExplosionPooledObject.transform.parent = transform;
			zaerieExplosionPooledObject.poolManager = this;
			zaerieExplosionPooledObject.transform.position = v;

			newZaerieExplosion = zaerieExplosionPooledObject.gameObject.GetComponent<ZaerieExplosion>();
			newZaerieExplosion.gameObject.SetActive(true);
			newZaerieExplosion.Init(hero);
			return newZaerieExplosion;
		}
	}

	public FloatingText PutFloatingTextAtPosition(Vector3 v)
	{
		FloatingText newFloatingText = null;
		if (floatingTexts.Count > 0)
		{
			newFloatingText = floatingTexts[0];
			floatingTexts.RemoveAt(0);

			// Floating texts get no Init here, so the caller sets their content and appearance.
			newFloatingText.transform.position = v;
			newFloatingText.gameObject.SetActive(true);

			return newFloatingText;
		}
		else
		{
			GameObject floatingTextObject = Instantiate(hero.ui.prefabMaster.floatingText);
			
			PooledObject floatingTextPooledObject = floatingTextObject.AddComponent<PooledObject>();
			floatingTextPooledObject.type = PooledObjectType.FloatingText;
			floatingTextPooledObject.transform.parent = transform;
			floatingTextPooledObject.poolManager = this;
			floatingTextPooledObject.transform.position = v;

			newFloatingText = floatingTextPooledObject.gameObject.GetComponent<FloatingText>();
			return newFloatingText;
		}
	}

	/// <summary>
	/// newHero goes only to the soul's Init; the prefab still comes from this manager's hero.
	/// </summary>
	public Soul PutSoulAtPosition(Vector3 v, Hero newHero)
	{
		Soul newSoul = null;
		if (souls.Count > 0)
		{
			newSoul = souls[0];
			souls.RemoveAt(0);
			newSoul.transform.position = v;

			newSoul.Init(newHero);

			newSoul.gameObject.SetActive(true);

			return newSoul;
		}
		else
		{
			GameObject soulObject = Instantiate(hero.ui.prefabMaster.soul);

			PooledObject soulPooledObject = soulObject.AddComponent<PooledObject>();
			soulPooledObject.type = PooledObjectType.Soul;
			soulPooledObject.transform.parent = transform;
			soulPooledObject.poolManager = this;
			soulPooledObject.transform.position = v;

			newSoul = soulPooledObject.gameObject.GetComponent<Soul>();
			newSoul.Init(newHero);
			return newSoul;
		}
	}

	public Coin PutCoinAtPosition(Vector3 v, int newValue)
    {
		Coin newCoin = null;

		if (coins.Count > 0)
        {
			newCoin = coins[0];
			coins.RemoveAt(0);

			// A destroyed pooled coin fails this check and is replaced with a new instance.
			if (newCoin)
            { 
				newCoin.transform.position = v;

				newCoin.Init(hero, newValue);

				newCoin.gameObject.SetActive(true);

				return newCoin;
            }
			else
            {
				return InstantiateNewCoin(v, newValue);
            }

		}
		else
        {
			return InstantiateNewCoin(v, newValue);
		}
    }

	/// <summary>
	/// The new coin is placed at v but not parented under this manager.
	/// </summary>
	private Coin InstantiateNewCoin(Vector3 v, int newValue)
    {
		GameObject coinObject = Instantiate(hero.ui.prefabMaster.coin);

		PooledObject coinPooledObject = coinObject.AddComponent<PooledObject>();
		coinPooledObject.type = PooledObjectType.Coin;
		coinPooledObject.poolManager = this;
		coinPooledObject.transform.position = v;

		Coin newCoin = coinPooledObject.gameObject.GetComponent<Coin>();
		newCoin.Init(hero, newValue);

		return newCoin;
	}
}
