/*
 * Singleton set in Awake, holding the list of double-damage axe effects.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class WeaponEffectsPool : MonoBehaviour {
	public static WeaponEffectsPool Global;

	[Header("Double Damage")]
	public List <WeaponEffect> axeDoubleDamageEffects = new List<WeaponEffect>();
	
	void Awake() {
		Global = this;
	}
}
