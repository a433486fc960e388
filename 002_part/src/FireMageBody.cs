/*
 * When the body comes into view, resets the mage to an unalerted, patrolling and floating state
 * with its arms lowered instantly.
 */
using UnityEngine;

public class FireMageBody : MonoBehaviour 
{
	public FireMage fireMage;

	public void OnBecameVisible ()
	{
		// Cancels only this body's invokes, not the mage's.
		CancelInvoke ();
		fireMage.canSeeHero = false;
		fireMage.GetComponent <MonsterAlwaysFacesHero> ().enabled = false;
		fireMage.enabled = true;
		MonsterIsPatrolling mip = fireMage.GetComponent <MonsterIsPatrolling> ();
		FireMageIsFloating fmif = fireMage.GetComponent <FireMageIsFloating> ();
		if (! mip.enabled)
		{
			mip.enabled = true;
		}
		if (! fmif.enabled)
		{
			fmif.enabled = true;
		}
		fireMage.SetArmsAsLowered ();
	}
}
