/*
 * Base component for tabs, with no members of its own.
 */
using UnityEngine;

public class NetTab : MonoBehaviour
{
	public NetTab(){}
}
