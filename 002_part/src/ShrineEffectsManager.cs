/*
 * Singleton, set in Awake, that tracks active shrine buffs. It keeps at most one ShrineEffect per
 * stone type: a repeated type extends the existing timer instead of stacking a second effect. The
 * IsActive flags are written by ShrineEffect for other code to read.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShrineEffectsManager : MonoBehaviour 
{
    public static ShrineEffectsManager Global;
    public Hero hero;
    
    public bool healthRegenEffectIsActive;
    public bool doubleDamageEffectIsActive;
    public bool hasteEffectIsActive;
    public bool wealthEffectIsActive;
    public bool coldEffectIsActive;
    public bool fireEffectIsActive;
    public List<ShrineEffect> effects = new List<ShrineEffect>();
    
    void Awake ()
    {
        Global = this;
    }
	
	public void CreateEffectWithStoneType ( ShrineStoneType newStoneType )
	{
		//check to see if effect already exists
		for( int i = 0; i < effects.Count; i++ )
		{
			ShrineEffect e = effects[i];
			if( e.stoneType == newStoneType )
			{
				// Each repeat activation adds 60 seconds to the remaining time.
				e.ssh.ExtendDuration(60);
				return;
			}
		}
		
		//effect doesn't already exist so create a new one
		GameObject newShrineEffectGO = new GameObject();
		newShrineEffectGO.name = "ShrineEffect" + newStoneType;
		// New effects are parented under the manager.
		newShrineEffectGO.transform.parent = transform;
		
		ShrineEffect se = newShrineEffectGO.AddComponent<ShrineEffect>();
		se.Init( newStoneType );
		effects.Add(se);
	}
}
