/*
 * Opens the combat log while the CombatLog action is held and closes it on release, with a sound
 * each way. At start it hands the log its hero and builds the log's icon rows.
 */
using UnityEngine;

public class CombatLogController : MonoBehaviour
{
	#region Members
	
	public CombatLog 		combatLog;
	public AudioSource 	showSound;
	public AudioSource 	hideSound;

	#endregion
	
	#region MonoBehaviour methods

	public void Start()
	{
		combatLog.hero = Hero.GetHero();
		combatLog.isLocked = false;

		// Builds 50 rows, one per event TruncateEntries can keep, at y = 17 + 17·i, so row 0 sits
		// at 17 and row 49 at 850.
		for(var i = 0; i <= 49; ++i)
		{
			var iconGroupObject = Instantiate<GameObject>(combatLog.iconGroupPrefab);
			var iconGroup = iconGroupObject.GetComponent<CombatLogIconGroup>();
			iconGroup.transform.parent = combatLog.iconGroupContainer.transform;
			iconGroup.transform.localPosition = new Vector3(0, 0, 1.0f);
			var y = 17 + (17 * i);

			var icon1PixelInset = iconGroup.icon1.pixelInset;
			icon1PixelInset.y = y;
			iconGroup.icon1.pixelInset = icon1PixelInset;

			var icon2PixelInset = iconGroup.icon2.pixelInset;
			icon2PixelInset.y = y;
			iconGroup.icon2.pixelInset = icon2PixelInset;

			var icon3PixelInset = iconGroup.icon3.pixelInset;
			icon3PixelInset.y = y;
			iconGroup.icon3.pixelInset = icon3PixelInset;
			
			combatLog.iconGroups.Add(iconGroup);
		}
	}

	public void Update()
	{
		var ui = combatLog.hero.ui;

		
		// Opening is blocked while the game is paused (time scale 0) or the weapon wheel is open.
		if( (Time.timeScale > 0) && (HeroInput.GetAction(MimAction.CombatLog, combatLog.hero)) && (!ui.weaponWheel.IsActive()) )
		{
			if(!combatLog.gameObject.activeSelf)
			{
				combatLog.ShowCombatLog();
				ui.vm.PlaySoundEffect(showSound);
			}
		}
		else if( (HeroInput.GetActionUp(MimAction.CombatLog, combatLog.hero)) && (combatLog.gameObject.activeSelf) )
		{
			// Closing ignores the time scale, so releasing the action while paused still hides the
			// log.
			combatLog.HideCombatLog();
			ui.vm.PlaySoundEffect(hideSound);
		}
	}
	
	#endregion

}
