/*
 * Runs one shrine that holds a single stone and bobs its container between the start position and
 * start plus upAmount with smooth-step timers. A stone is chosen at random or given through
 * InitStone, and its particles spin unless it is the wealth stone. Activate works only once: it
 * hides the stone, plays its sounds and particles, drops coins for wealth, and asks
 * ShrineEffectsManager to create or extend the matching effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shrine : MonoBehaviour 
{
	[Header("Shrine")]
	public BoxCollider2D boxCollider2D;
	public bool hasBeenActivated;
	public Transform popUpPoint;
	
	[Header("Stone Vars")]
	public float stoneDuration;
	public Vector3 upAmount;
	
	[Header("Stones")]
	public GameObject stoneContainer;
	public Vector3 stoneStartPosition;
	public Vector3 stoneUpPosition;
	public SmoothStepHelper sshStone;
	public int stoneState;
	public ShrineStone healthRegenStone;
	public ShrineStone doubleDamageStone;
	public ShrineStone hasteStone;
	public ShrineStone wealthStone;
	public ShrineStone coldStone;
	public ShrineStone fireStone;
	
	[Header("Current Stone")]
	public ShrineStone currentStone;
	
	[Header("Stone Particles")]
	public float stoneParticlesSpinSpeed;

	[Header("List of Stones")]
	public List<ShrineStone> shrineStones = new List<ShrineStone>();

	void Start () 
	{
		// Positions are captured once at Start, so moving the shrine afterwards is not reflected.
		stoneStartPosition = stoneContainer.transform.position;
		stoneUpPosition = stoneStartPosition + upAmount;
		
		stoneState = 0;
		CreateStoneSsh();
	}
	
	void Update () 
	{
		//the particles
		bool shouldSpin = true;
		if( currentStone.type == ShrineStoneType.Wealth )
		{
			shouldSpin = false;
		}		
		if( shouldSpin )
		{
			currentStone.particles.transform.Rotate(0, stoneParticlesSpinSpeed * Time.deltaTime, 0);
		}
		
		// State 0 lerps down and state 1 lerps up; finishing either leg flips the state and starts
		// a new timer.
		switch( stoneState)
		{
		case 0: //stone going down
			stoneContainer.transform.position = Vector3.Lerp(stoneUpPosition, stoneStartPosition, Mathf.SmoothStep(0.0f, 1, sshStone.GetPercentage()));
			if( sshStone.IsDone() )
			{
				stoneState = 1;
				CreateStoneSsh();
			}
			break;
			
		case 1: //stone going up
			stoneContainer.transform.position = Vector3.Lerp(stoneStartPosition, stoneUpPosition, Mathf.SmoothStep(0.0f, 1, sshStone.GetPercentage()));
			if( sshStone.IsDone() )
			{
				stoneState = 0;
				CreateStoneSsh();
			}
			break;
		}		
	}
	
	void CreateStoneSsh ()
	{
		float duration = stoneDuration;
		
		//hasteShrine
		if( currentStone.type == ShrineStoneType.Haste )
		{
			// Haste bobs twice as fast, for example a stoneDuration of 2 gives 1 second per leg.
			duration *= 0.5f;
		}
		
		sshStone = SmoothStepHelper.CreateWithDuration(duration);
	}
	
	public void InitWithRandomStone ()
	{
		// The integer Random.Range excludes its maximum, so any index can be picked; an empty list
		// throws on indexing.
		ShrineStone randStone = shrineStones[Random.Range(0, shrineStones.Count)];
		InitStone( randStone );
	}
	
	public void InitStone ( ShrineStone newStone )
	{
		currentStone = newStone;
		
		currentStone.gameObject.SetActive(true);
		currentStone.smallStoneObject.SetActive(true);
	}
	
	public void Activate ( Hero h )
	{
		if( ! hasBeenActivated )
		{
			// Together with the disabled trigger collider this makes activation one-shot.
			hasBeenActivated = true;
			boxCollider2D.enabled = false;
			
			currentStone.enabled = false;
			currentStone.particles.enableEmission = false;
			currentStone.glow.enabled = false;
			currentStone.shadow.enabled = false;
			
			//play sound
			if( currentStone.activationSound )
			{
				VolumeManager.Global.PlaySoundEffect(currentStone.activationSound);
			}
			if( currentStone.activationSound2 )
			{
				VolumeManager.Global.PlaySoundEffect(currentStone.activationSound2);
			}
			
			if( currentStone.spriteRenderer )
			{
				currentStone.spriteRenderer.enabled = false;
			}
			if( currentStone.activationParticles )
			{
				currentStone.activationParticles.Emit(11);
			}
			
			//special case for wealthShrine
			if( currentStone.type == ShrineStoneType.Wealth )
			{
                // Wealth puts 100 coins one unit above the shrine.
                h.ui.poolManager.PutCoinAtPosition(transform.position + new Vector3(0, 1, 0), 100);
            }
			
			ShrineEffectsManager.Global.CreateEffectWithStoneType(currentStone.type);
		}
	}
}
