/*
 * Holds public flags for the home town's ladyT and mrBigguns characters; with no methods, other
 * code must read and set them.
 */
using UnityEngine;

public class HomeTownManager : MonoBehaviour
{
	public QuestGiver ladyT;
	public RhinoCat mrBigguns;

	public bool showLadyT = false;
	public bool showMrBigguns = false;

	public bool biggunsNeedsLaxative = false;
	public bool heroHasLaxativeForBigguns = false;

	public bool biggunsIsDead = false;

	public bool ladyTIsCaged;
	public bool ladyTHasEscapedFromCage = false;
	public bool ladyTHasReturnedHomeFromCage = false;
}
