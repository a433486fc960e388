/*
 * Holds only a Hero reference shown under an inspector header, and defines no methods.
 */
using UnityEngine;

public class LinuxAltTabFixer : MonoBehaviour
{
	[Header("Linux Alt-tab fixer")]
	public Hero hero;
	
}
