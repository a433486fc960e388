/*
 * Lets the player drag the interact button, the button group and the static movement arrows, and
 * stores their positions as fractions of the screen. Enabling the component starts paused editing:
 * time scale 0 and drag circles shown. A touch that begins in the middle third of the width and
 * above a height taken from pauseUnpauseRectTransform switches between paused editing and unpaused
 * testing. A lower one, above applyRectTransform's height, closes the editor. While paused, Update
 * picks the circle under a new touch, keeps it in currentCircle across frames and rewrites the
 * anchors as the finger moves. OnDisable persists the values and resumes time.
 */
using System;
using System.Linq;
using System.Text;
using HutongGames.PlayMaker;
using System.Xml.Serialization;
using UnityEngine;
using UI = UnityEngine.UI;
using Random=UnityEngine.Random;

public class MobileButtonPositionEditor : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; MobileMovementArea reads it to tell whether the editor is open.
	/// </summary>
	public static MobileButtonPositionEditor Global;

	/// <summary>
	/// Paused means circles can be dragged. Unpaused lets play be tested: Update returns right
	/// after the button check.
	/// </summary>
	public MobileButtonPositionEditorMode mode;
	public UI.Image interactCircle;
	public UI.Image groupCircle;
	public UI.Image staticMovementCircle;
	/// <summary>
	/// The circle being dragged. It is chosen only on a touch's Began phase and cleared once no
	/// fingers remain.
	/// </summary>
	public UI.Image currentCircle;
	public GameObject interactContainer;
	public UI.Text interactText;
	public GameObject groupContainer;
	public GameObject staticMovementContainer;

	public Hero hero;
	public MobileButtonArea mobileButtonArea;
	public RectTransform pauseUnpauseRectTransform;
	public RectTransform applyRectTransform;
	public UI.Text pauseUnpauseText;

	public AudioSource sound;
	public AudioSource doneSound;
	public UI.Text applyTextComponent;


	void Awake()
	{
		Global = this;	
	}

	void Start()
	{
		applyTextComponent.text = LanguageManager.GetString("Touchscreen_Apply");
	}

	/// <summary>
	/// Opening the editor always starts in paused editing mode.
	/// </summary>
	public void OnEnable()
	{
		Pause();
	}

	/// <summary>
	/// Writes the interact and group heights and the horizontal fraction held by mobileButtonArea
	/// to PlayerPrefs. It then saves settings, which hold the static movement position written
	/// while dragging, and restores time through Unpause.
	/// </summary>
	public void OnDisable()
	{
		PlayerPrefs.SetFloat("MobileInteractButtonVerticalPercentage",mobileButtonArea.interactButtonVerticalPercentage);
		PlayerPrefs.SetFloat("MobileButtonGroupVerticalPercentage",mobileButtonArea.buttonGroupVerticalPercentage);
		PlayerPrefs.SetFloat("MobileButtonsHorizontalPercentage",mobileButtonArea.buttonsHorizontalPercentage);
		PlayerPrefsManager.SavePlayerPrefs();
		SettingsManager.Global.SaveSettings();
		Unpause();
	}

	/// <summary>
	/// Time scale 0 freezes gameplay while the circles are shown for dragging.
	/// </summary>
	public void Pause()
	{
		mode = MobileButtonPositionEditorMode.Paused;
		interactCircle.gameObject.SetActive(true);
		groupCircle.gameObject.SetActive(true);
		staticMovementCircle.gameObject.SetActive(true);
		TimeScaleHelper.SetTimeScale(0);
		interactText.text = LanguageManager.GetString("Touchscreen_Interact");
		pauseUnpauseText.text = LanguageManager.GetString("Touchscreen_UnpauseAndTest");
		interactContainer.SetActive(true);
		groupContainer.SetActive(true);
		hero.ui.vm.PlaySoundEffect(sound);
	}

	/// <summary>
	/// Hides the drag circles and the interact container, re-shows the item and inventory icons,
	/// and resumes normal time.
	/// </summary>
	public void Unpause()
	{
		mode = MobileButtonPositionEditorMode.Unpaused;
		pauseUnpauseText.text = LanguageManager.GetString("Touchscreen_PauseAndReposition");
		interactContainer.SetActive(false);
		interactCircle.gameObject.SetActive(false);
		groupCircle.gameObject.SetActive(false);
		staticMovementCircle.gameObject.SetActive(false);
		mobileButtonArea.changeItemIcon.gameObject.SetActive(true);
		mobileButtonArea.inventoryIcon.gameObject.SetActive(true);
		TimeScaleHelper.SetTimeScale(1);
		hero.ui.vm.PlaySoundEffect(sound);
	}


	public void Update()
	{	
		// The editor shuts itself while cutscene bars show; deactivation runs OnDisable, so
		// positions are saved and time resumes.
		if(hero.ui.cutsceneBlackBars.activeSelf)
		{
			this.gameObject.SetActive(false);
			return;
		}

		// An active tutorial is ended on every frame the editor is open.
		if(hero.ui.tutorial.enabled)
		{
			hero.ui.tutorial.EndTutorial();
		}

		// Re-activated on every paused frame, not only in Pause.
		if(mode == MobileButtonPositionEditorMode.Paused)
		{
			interactContainer.SetActive(true);
			groupContainer.SetActive(true);
		}

		if(Input.touchCount > 0)
		{
			foreach(Touch touch in Input.touches)
			{
				Vector2 finalTouchPosition = touch.position;
				// A negative x is mirrored into the screen: with x = -100 and width 1000, it
				// becomes 100 and then |100 - 1000| = 900.
				if(finalTouchPosition.x < 0)
				{
					finalTouchPosition.x *= -1;
					finalTouchPosition.x = Mathf.Abs(finalTouchPosition.x - Screen.width);
				}

				UI.Image newCurrentCircle = null;
				// Hit boxes are 100-pixel squares centred on each circle parent's anchorMin in
				// pixels. For example, anchor (0.86, 0.5) on 1920x1080 gives a box from (1601.2,
				// 490) to (1701.2, 590).
				Rect interactCircleRect = new Rect (Screen.width * interactCircle.transform.parent.GetComponent<RectTransform>().anchorMin.x - 50, Screen.height * interactCircle.transform.parent.GetComponent<RectTransform>().anchorMin.y - 50, 100, 100);
				Rect groupCircleRect = new Rect (Screen.width * groupCircle.transform.parent.GetComponent<RectTransform>().anchorMin.x - 50, Screen.height * groupCircle.transform.parent.GetComponent<RectTransform>().anchorMin.y - 50, 100, 100);
				Rect staticMovementCircleRect = new Rect (Screen.width * staticMovementCircle.transform.parent.GetComponent<RectTransform>().anchorMin.x - 50, Screen.height * staticMovementCircle.transform.parent.GetComponent<RectTransform>().anchorMin.y - 50, 100, 100);

				// Boxes are tested in the order interact, group, static movement, so where they
				// overlap the earlier circle wins.
				if(interactCircleRect.Contains(finalTouchPosition))
				{
					newCurrentCircle = interactCircle;
				}
				else if(groupCircleRect.Contains(finalTouchPosition))
				{
					newCurrentCircle = groupCircle;
				}

				else if(staticMovementCircleRect.Contains(finalTouchPosition))
				{
					newCurrentCircle = staticMovementCircle;
				}
				else if(finalTouchPosition.x >= Screen.width * 0.333f && finalTouchPosition.x <= Screen.width * 0.666f
					&& touch.phase == TouchPhase.Began)
				{
					// The pause toggle is tested before apply, so a touch past both thresholds
					// toggles pause rather than closing.
					if(finalTouchPosition.y >= Screen.height + pauseUnpauseRectTransform.anchoredPosition.y)
					{

						mobileButtonArea.shieldDown = false;
						switch(mode)
						{
						case MobileButtonPositionEditorMode.Paused:
							Unpause();
							break;
						case MobileButtonPositionEditorMode.Unpaused:
							Pause();
							break;
						}
					}
					else if(finalTouchPosition.y >= Screen.height + applyRectTransform.anchoredPosition.y)
					{

						mobileButtonArea.shieldDown = false;
						// Deactivating runs OnDisable (save and unpause); the return skips the
						// remaining touches this frame.
						this.gameObject.SetActive(false);
						return;
					}
				}
				// In Unpaused mode the loop ends after the first touch's button check, so nothing
				// is dragged and later touches are not examined.
				if(mode == MobileButtonPositionEditorMode.Unpaused)
				{
					return;
				}

				// A new touch replaces the selection, with null if it began away from every
				// circle.
				if(touch.phase == TouchPhase.Began)
				{
					currentCircle = newCurrentCircle;
					if(currentCircle != null)
					{
						hero.ui.vm.PlaySoundEffect(sound);
					}
				}

				else if(currentCircle != null)
				{
					if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
					{
						// The finger height as a fraction of the screen, e.g. 540 of 1080 is 0.5.
						float yPercentage = finalTouchPosition.y / Screen.height;
						float xPercentage = 0f;
						if(currentCircle == groupCircle)
						{
							// The group stays between 0.19 and 0.15 below the interact anchor. For
							// example, interact at 0.6 caps the group at 0.45.
							if(yPercentage < 0.190f) 
							{
								yPercentage = 0.190f;
							}
							else if(yPercentage > interactContainer.transform.parent.GetComponent<RectTransform>().anchorMin.y - 0.150f) 
							{
								yPercentage = interactContainer.transform.parent.GetComponent<RectTransform>().anchorMin.y - 0.150f;
							}
						}
						else if(currentCircle == interactCircle)
						{
							// Interact is capped at 0.82 and kept at least 0.15 above the group
							// anchor.
							if(yPercentage > 0.820f) 
							{
								yPercentage = 0.820f;
							}
							else if(yPercentage < groupContainer.GetComponent<RectTransform>().anchorMin.y + 0.150f) 
							{
								yPercentage = groupContainer.GetComponent<RectTransform>().anchorMin.y + 0.150f;
							}
						}
						else if(currentCircle == staticMovementCircle)
						{
							// The static arrows stay between 0.18 and 0.32 of the height.
							if(yPercentage > 0.320f) 
							{
								yPercentage = 0.320f;
							}
							else if(yPercentage < 0.180f) 
							{
								yPercentage = 0.180f;
							}
						}
						if(currentCircle == staticMovementCircle)
						{
							// The static arrows' x stays between 0.15 and 0.35 of the width.
							xPercentage = finalTouchPosition.x / Screen.width;
							if(xPercentage < 0.150f)
							{
								xPercentage = 0.150f;
							}
							else if(xPercentage > 0.350f)
							{
								xPercentage = 0.350f;
							}
						}
						else
						{
							// Interact and group share one x clamped to 0.85–0.875. For example, a
							// touch at 1500 of 1920 is 0.78 and becomes 0.85.
							xPercentage = Mathf.Clamp(finalTouchPosition.x / Screen.width, 0.85f, 0.875f);
						}

						// Both buttons get the same x so they stay in one column, while only the
						// dragged circle's y changes. Min and max are set equal, so each anchor is
						// a point.
						if(currentCircle == groupCircle || currentCircle == interactCircle)
						{
							Vector2 interactAnchorMin = interactContainer.transform.parent.GetComponent<RectTransform>().anchorMin;
							interactAnchorMin.x = xPercentage;
							interactContainer.transform.parent.GetComponent<RectTransform>().anchorMin = interactAnchorMin;
							Vector2 interactAnchorMax = interactContainer.transform.parent.GetComponent<RectTransform>().anchorMax;
							interactAnchorMax.x = xPercentage;
							interactContainer.transform.parent.GetComponent<RectTransform>().anchorMax = interactAnchorMax;
							Vector2 groupAnchorMin = groupContainer.GetComponent<RectTransform>().anchorMin;
							groupAnchorMin.x = xPercentage;
							groupContainer.GetComponent<RectTransform>().anchorMin = groupAnchorMin;
							Vector2 groupAnchorMax = groupContainer.GetComponent<RectTransform>().anchorMax;
							groupAnchorMax.x = xPercentage;
							groupContainer.GetComponent<RectTransform>().anchorMax = groupAnchorMax;
							Vector2 currentAnchorMin = currentCircle.transform.parent.GetComponent<RectTransform>().anchorMin;
							currentAnchorMin.y = yPercentage;
							currentCircle.transform.parent.GetComponent<RectTransform>().anchorMin = currentAnchorMin;
							Vector2 currentAnchorMax = currentCircle.transform.parent.GetComponent<RectTransform>().anchorMax;
							currentAnchorMax.y = yPercentage;
							currentCircle.transform.parent.GetComponent<RectTransform>().anchorMax = currentAnchorMax;
						}
						else if(currentCircle == staticMovementCircle)
						{
							RectTransform currentRectTransform = currentCircle.transform.parent.GetComponent<RectTransform>();
							currentRectTransform.anchorMin = new Vector2(xPercentage, yPercentage);
							currentRectTransform.anchorMax = currentRectTransform.anchorMin;
							// Stored directly in saved settings, which SaveSettings persists in
							// OnDisable.
							SettingsManager.Global.savedSettings.mobileStaticMovementPositionX = xPercentage;
							SettingsManager.Global.savedSettings.mobileStaticMovementPositionY = yPercentage;
						}
						// Heights are mirrored into mobileButtonArea, and OnDisable copies them
						// from there into PlayerPrefs.
						if(currentCircle == interactCircle)
						{
							mobileButtonArea.interactButtonVerticalPercentage = yPercentage;
						}
						else if(currentCircle == groupCircle)
						{
							mobileButtonArea.buttonGroupVerticalPercentage = yPercentage;
						}
					}
				}

			}
		}
		else if(currentCircle != null)
		{
			// Once no touches remain, a drag in progress ends with doneSound and the selection
			// clears.
			hero.ui.vm.PlaySoundEffect(doneSound);
			currentCircle = null;
		}
	}

}
