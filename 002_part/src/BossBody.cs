/*
 * Links a boss body to its Boss and its fire effect; both damage methods are empty here.
 */
using UnityEngine;

public class BossBody : MonoBehaviour
{
	public void DealDamage(int amount)
	{
	}

	public virtual void DealDamageAndStuff(int amount, Vector3 positionHit, bool flinch, bool isCrit)
	{
	}

	public Boss boss;

	public BossBodyOnFire onFire;
}
