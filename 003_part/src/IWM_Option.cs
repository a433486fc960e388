/*
 * Ties one option's text and box to its action and the column it activates.
 */
using UnityEngine;

public class IWM_Option : MonoBehaviour
{
	public GUIText text;
	public IWM_OptionBox box;
	public IWM_Action action;
	public IWM_Column columnToActivate;

	public IWM_Option(){}
}
