/*
 * While hero.CanDoStuff(), lists colliders within 0.15 units of the hero. The position is saved
 * only when at least one collider overlaps and none is tagged ProhibitedArea; otherwise the hero
 * is moved back to lastGoodPosition.
 */
using UnityEngine;

public class HeroColliderChecker : MonoBehaviour
{
	public Hero hero;
	public Vector3 lastGoodPosition;

	public void Update()
	{
		if(!this.hero.CanDoStuff())
		{
			return;
		}
		
		bool hasAProhibitedAreaCollider = true;
		
		// Results go into the shared Game.Global.nonAllocColliders buffer, so only its first n
		// entries belong to this call.
		int n = Physics2D.OverlapCircleNonAlloc(this.hero.transform.position, 0.15f, Game.Global.nonAllocColliders, 2048);
		
		if(n == 0)
		{
			hasAProhibitedAreaCollider = false;
		}
		else
		{
			for(int colliderIndex = 0; colliderIndex < n; ++colliderIndex)
			{
				Collider2D collider = Game.Global.nonAllocColliders[colliderIndex];
				if(collider && collider.gameObject.CompareTag("ProhibitedArea"))
				{
					hasAProhibitedAreaCollider = false;
					break;
				}
			}
		}
		
		if(hasAProhibitedAreaCollider)
		{
			this.lastGoodPosition = this.hero.transform.position;
		}
		else
		{
			this.hero.transform.position = this.lastGoodPosition;
		}
	}
}
