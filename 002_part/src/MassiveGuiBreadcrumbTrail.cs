/*
 * Builds the breadcrumb line for the current category by prepending each ancestor's breadcrumb
 * name with arrows, then copies it to the shadow text.
 */
using UnityEngine;

public class MassiveGuiBreadcrumbTrail : MonoBehaviour
{
	public MassiveGui massiveGui;
	public GUIText text;
	public GUIText textShadow;
	
	public void UpdateText ()
	{
		text.text = massiveGui.currentCategory.breadcrumbName;
		PrependParentName (massiveGui.currentCategory);
		textShadow.text = text.text;
	}
	
	public void PrependParentName (MassiveGuiCategory catJustDone)
	{
		if (catJustDone.parentCategory != null)
		{
			text.text = catJustDone.parentCategory.breadcrumbName + " → " + text.text;
			PrependParentName (catJustDone.parentCategory);
		} else if (massiveGui.hero.ui.gameInfo.heroes.Count > 1)
		{
			// With more than one hero the root gets this hero's player name; player numbers count
			// from 1, so player 2 reads playerNames[1].
			text.text = massiveGui.hero.ui.gameInfo.playerNames[massiveGui.hero.player.number - 1] + " → " + text.text;
		}
	}
}
