/*
 * Holds inspector toggles for which monsters and traps may appear, read through Get;
 * PoisonTrap.Init, for example, checks allowAcidTraps.
 */
using UnityEngine;

public class PrefabEnabler : MonoBehaviour
{
    public static PrefabEnabler global;

    [Header("Monsters")]
    public bool allowArchers;
    public bool allowBloats;
    public bool allowConductors;
    public bool allowFeelers;
    public bool allowFireMages;
    public bool allowFlailKnights;
    public bool allowLeapers;
    public bool allowOgres;
    public bool allowZaeries;

    [Space(10)]
    [Header("Traps")]
    public bool allowAcidTraps;
    public bool allowPinwheels;
    public bool allowSpikes;

    public static PrefabEnabler Get()
    {
        if (global != null)
        {
            return global;
        }
        // Until Awake sets global, each call searches for the object tagged PrefabEnabler instead.
        return GameObject.FindWithTag("PrefabEnabler").GetComponent<PrefabEnabler>();
    }

	public void Awake()
    {
        global = GetComponent<PrefabEnabler>();
    }
}
