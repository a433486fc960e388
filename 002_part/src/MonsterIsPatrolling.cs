/*
 * Walks a monster back and forth. Each Update probes its body point for walls or hazards and its
 * future floor point for a block; it moves the monster forward while there is floor and otherwise
 * starts a turn. A turn disables this component and walking, flips the sprite after 1 to 1.3 s,
 * and then resumes patrolling after another 0.5 to 1 s. A stun or a Bloat state other than
 * Patrolling halts all of this.
 */
using System;
using UnityEngine;

public class MonsterIsPatrolling : MonoBehaviour
{
	//Put this on the monster
	public Monster monster;
	public MonsterIsWalking isWalking;
	public bool isTurning;
	public float timeEnabled;
	public SmoothStepHelper ssh;
	public FireMage fireMage;
	public Bloat bloat;
	
	public void Awake()
	{
		monster = gameObject.GetComponent<Monster>();
		isWalking = gameObject.GetComponent<MonsterIsWalking>();
		isTurning = false;
		bloat = GetComponent<Bloat>();
		fireMage = GetComponent<FireMage>();
	}
	
	public void Update () 
	{
		if (monster.monsterIsStunned.isStunned)
			return;
		
		if(bloat && bloat.state != BloatState.Patrolling)
		{
			return;
		}
			
		
		if( !monster.isFlinching && monster.monsterBodyCheck != null && monster.futureFloorCheck != null)
		{
			Collider2D col;
			Vector3 monsterBody_position = monster.monsterBodyCheck.transform.position;
			// Mask 257 tests layers 0 and 8, and a hit on layer 8 or one tagged Block or Spikes
			// counts as an obstacle.
			col = Physics2D.OverlapPoint(new Vector2(monsterBody_position.x, monster.monsterBodyCheck.transform.position.y), 257);
			if( col != null)
			{
				if(col.gameObject.layer == 8 || col.gameObject.tag == "Block" || col.gameObject.tag == "Spikes")
				{
					TurnAroundInAMoment();
					return;
				}
			}
			
			Vector3 monsterFutureFloor_position = monster.futureFloorCheck.transform.position;
			col = Physics2D.OverlapPoint(new Vector2(monsterFutureFloor_position.x, monster.futureFloorCheck.transform.position.y), 1);
			if( col != null && col.gameObject.CompareTag("Block"))
			{
				if(isWalking != null && !isWalking.enabled)
				{
					isWalking.enabled = true;
				}
				float moveSpeed=0;
				if (fireMage) {
					// A FireMage eases from zero to full speed over the 1 s helper created in
					// OnEnable, so it starts slowly again after each turn.
					moveSpeed = Mathf.SmoothStep (0, monster.baseMoveSpeed, ssh.GetPercentage ());
				} else {
					moveSpeed = monster.baseMoveSpeed;
				}
				if(monster.iciclesAreActive)
				{
					moveSpeed *= 0.5f;
				}
				Vector3 newPosition = monster.transform.position;
				// A positive x scale means facing right; for example, speed 2 at 60 fps moves
				// about 0.033 units per frame, or half that while icicles are active.
				newPosition.x = newPosition.x + ((transform.localScale.x >= 0.0f) ? moveSpeed : -moveSpeed)  * Time.deltaTime;
				monster.transform.position = newPosition;
			}
			else
			{
				TurnAroundInAMoment();
			}
		}
	}
	
	public void TurnAroundInAMoment() //Call this when you hit a wall
	{
		if(bloat && bloat.state != BloatState.Patrolling)
		{
			return;
		}
		
		
		isTurning = true;
		// Clears earlier scheduled calls so only one turn is pending.
		CancelInvoke();
		Invoke("TurnAround", UnityEngine.Random.Range(1.0f, 1.3f));
		this.GetComponent<MonsterIsPatrolling>().enabled = false;
		if(this.isWalking != null){
			isWalking.enabled = false;
		}
	}
	
	public void TurnAround()
	{
		//this should be handled by the ObjectIsFlipping script
		if(monster && monster.monsterIsStunned && monster.monsterIsStunned.isStunned)
		{
			// A stunned monster skips the flip and BeginPatrolling is not scheduled, so patrolling
			// stays off here.
			return;
		}
		
		CancelInvoke();
		this.GetComponent<MonsterIsPatrolling>().enabled = false;
		
		ObjectIsFlipping objectIsFlipping = this.GetComponent<ObjectIsFlipping>();
		if(transform.localScale.x < 0.0f)
		{
			// Flips only if it is not already flipping toward the needed side.
			if (!objectIsFlipping.enabled || !objectIsFlipping.flippingToPositive)
    			objectIsFlipping.FlipToPositive();
		}
		else
		{
			if (!objectIsFlipping.enabled || objectIsFlipping.flippingToPositive)
    			objectIsFlipping.FlipToNegative();
		}
		
		
		Invoke("BeginPatrolling", UnityEngine.Random.Range(0.5f, 1.0f));
	}
	
	public void BeginPatrolling()
	{
		if(bloat && bloat.state != BloatState.Patrolling)
		{
			return;
		}
		
		isTurning = false;
		this.GetComponent<MonsterIsPatrolling>().enabled = true;
	}
	
	//I need something that can stop the monster regardless of his state
	//We don't want a monster to producing knights while off screen
	public void OnBecameVisible()
	{
		gameObject.GetComponent<MonsterIsPatrolling>().enabled = true;
	}
	
	public void OnBecameInvisible()
	{
		// Off-screen monsters stop patrolling, and becoming visible turns it back on.
		gameObject.GetComponent<MonsterIsPatrolling>().enabled = false;
	}
	
	 public void OnDisable()
     {
         if(isWalking != null)
			isWalking.enabled = false;
     }
	
	 public void OnEnable()
     {
		timeEnabled = Time.time;
		if(GetComponent<FireMage>() != null)
		{
			ssh = SmoothStepHelper.CreateWithDuration(1.0f);
		}
     }
}
