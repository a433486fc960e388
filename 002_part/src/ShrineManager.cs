/*
 * Singleton, set in Awake, that exposes the allowShrines switch.
 */
using UnityEngine;

public class ShrineManager : MonoBehaviour 
{
    public static ShrineManager Global;
    
	public bool allowShrines;
   
	void Awake ()
    {
        Global = this;
    }
}
