/*
 * Turns touches in the lower-left region of the screen into left and right movement flags for the
 * hero, in one of two styles chosen in saved settings. Slider mode follows the thumb: a valid
 * touch sets an origin, and a direction is set once the finger travels a fraction of the screen
 * width from it. The triangles follow the thumb. Static mode compares the finger with the fixed
 * arrow position from saved settings, which MobileButtonPositionEditor writes. Each Update resizes
 * the collider, recomputes movingRight and movingLeft from last frame's values, and shows, hides
 * or recolours the triangles.
 */
using System;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using UI = UnityEngine.UI;
using Random=UnityEngine.Random;

public class MobileMovementArea : MonoBehaviour
{
	public static MobileMovementArea Global;

	public Hero hero;
	public BoxCollider2D box;
	/// <summary>
	/// In Slider mode this is the origin a drag is measured from; it moves to the finger whenever a
	/// direction is set. In Static mode it is the arrows' anchor in pixels.
	/// </summary>
	public Vector2 previousTouchPosition;
	/// <summary>
	/// Output flags, reset and recomputed every Update. The previous values choose which rule
	/// applies.
	/// </summary>
	public bool movingRight;
	public bool movingLeft;
	/// <summary>
	/// A fraction of the screen width. From rest a move of half of it sets a direction, while
	/// reversing needs all of it: with 0.1 on 1000 px, that is 50 px to start and 100 px to
	/// reverse.
	/// </summary>
	public float thumbRollThreshold;

	/// <summary>
	/// Set by any in-region touch except one that begins while nextItemDown or pauseDown is set;
	/// Update shows the triangles only once it is set.
	/// </summary>
	public bool hasBeenTouched;

	public RectTransform movementTrianglesSlider;
	public RectTransform movementTrianglesStatic;

	public MobileButtonArea mobileButtonArea;

	/// <summary>
	/// Set when a touch begins in the region with neither nextItemDown nor pauseDown set. It stays
	/// true across frames until no finger is on the screen.
	/// </summary>
	public bool touchBeganWasValid;

	[Header("Static Movement Colors")]
	public Color staticMovementColorIdle;
	public Color staticMovementColorActive;
	public UI.Image staticMovementArrowLeftImage;
	public UI.Image staticMovementArrowRightImage;

	void Awake()
	{
		Global = this;
	}

	public void Start()
	{
		hasBeenTouched = false;

		ResetMovementTrianglesAnchoredPosition();
		// The static triangles sit at the saved point, with min equal to max.
		movementTrianglesStatic.anchorMin = SettingsManager.Global.savedSettings.MobileStaticMovementPosition;
		movementTrianglesStatic.anchorMax = movementTrianglesStatic.anchorMin;

		OnMovementTypeChanged();
	}

	public void OnMovementTypeChanged()
	{
		ActivateDesiredMovementTriangles();
	}
	public void ResetMovementTrianglesAnchoredPosition()
	{
		Vector2 anchoredPosition = movementTrianglesSlider.anchoredPosition;
		// The slider triangles start 18% of the screen width across.
		anchoredPosition.x = Screen.width * 0.18f;
		movementTrianglesSlider.anchoredPosition = anchoredPosition;
	}
	
	/// <summary>
	/// Only hides the unused style's triangles; the chosen style is shown later by Update after a
	/// touch.
	/// </summary>
	public void ActivateDesiredMovementTriangles()
	{
		MobileMovementTouchType type = SettingsManager.Global.savedSettings.mobileMovementTouchType;
		switch(type)
		{
		case MobileMovementTouchType.Slider:
			if(movementTrianglesStatic.gameObject.activeSelf)
			{
				movementTrianglesStatic.gameObject.SetActive(false);
			}
			break;
		case MobileMovementTouchType.Static:
			if(movementTrianglesSlider.gameObject.activeSelf)
			{
				movementTrianglesSlider.gameObject.SetActive(false);
			}
			break;
		default:
			Debug.LogError("Error: MobileMovementTouchType is invalid.");
			break;
		}
	}

	public void Update()
	{	
		// Last frame's flags, captured before the reset; they decide how each move is read.
		bool wasMovingInDirectionBefore = movingRight;

		bool wasMovingLeftInDirectionBefore = movingLeft;
		movingRight = false;
		movingLeft = false;
		{
			// The collider is fitted every frame to the world area under screen pixels (0,0) to
			// (half width, three quarters of the height), centred between those corners.
			Vector3 screenBottomLeft = Camera.main.ScreenToWorldPoint(Vector3.zero);
			Vector3 sreenTopRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.75f, 0));
			this.transform.position = (screenBottomLeft + sreenTopRight) * 0.5f;
			Vector2 boxSize = box.size;
			boxSize.x = sreenTopRight.x - screenBottomLeft.x;
			boxSize.y = sreenTopRight.y - screenBottomLeft.y;
			box.size = boxSize;
			bool atLeastOneTouchIsAbleToChangeDirections = false;
			if(Input.touchCount > 0)
			{
				foreach(Touch touch in Input.touches)
				{
					Vector2 finalTouchPosition = touch.position;
					// A negative x is mirrored into the screen: with x = -100 and width 1000, the
					// result is 900.
					if(finalTouchPosition.x < 0)
					{
						finalTouchPosition.x *= -1;
						finalTouchPosition.x = Mathf.Abs(finalTouchPosition.x - Screen.width);
					}
					
					
					// Touches outside the region are skipped, so on their own they leave both
					// flags false.
					if(box.OverlapPoint(Camera.main.ScreenToWorldPoint(finalTouchPosition)))
					{
						MobileMovementTouchType type = SettingsManager.Global.savedSettings.mobileMovementTouchType;
						switch(type)
						{
						case MobileMovementTouchType.Slider:
							// touchIsInValidPosition is true when mobileButtonArea reports
							// nextItemDown or pauseDown; a touch that begins then does not start a
							// drag.
							bool touchIsInValidPosition = mobileButtonArea.nextItemDown || mobileButtonArea.pauseDown;
							
							
							if(touch.phase == TouchPhase.Began && !touchIsInValidPosition ||
							   touch.phase != TouchPhase.Began)
							{
								hasBeenTouched = true;
							}
							if(touch.phase == TouchPhase.Began && !touchIsInValidPosition)
							{
								previousTouchPosition = finalTouchPosition;
								atLeastOneTouchIsAbleToChangeDirections = true;
								touchBeganWasValid = true;
							}			
							// touchBeganWasValid is shared, so once any touch began validly, every
							// in-region touch is processed, not only that one.
							if(touchBeganWasValid)
							{
								if(touch.phase == TouchPhase.Moved)
								{
									atLeastOneTouchIsAbleToChangeDirections = true;
									// From rest, a move of half the threshold sets a direction and
									// brings the origin to the finger. Smaller moves keep both
									// flags false.
									if(!wasMovingInDirectionBefore && !wasMovingLeftInDirectionBefore)
									{
										if(finalTouchPosition.x > previousTouchPosition.x && (finalTouchPosition.x - previousTouchPosition.x >= Screen.width * thumbRollThreshold * 0.5f))
										{
											movingRight = true;
											previousTouchPosition = finalTouchPosition;
										}
										else if(finalTouchPosition.x < previousTouchPosition.x && (previousTouchPosition.x - finalTouchPosition.x >= Screen.width * thumbRollThreshold * 0.5f))
										{
											movingLeft = true;
											previousTouchPosition = finalTouchPosition;
										}
										else	
										{
											movingRight = wasMovingInDirectionBefore;
											movingLeft = wasMovingLeftInDirectionBefore;
										}
									}
									else if(wasMovingInDirectionBefore)
									{
										// While moving right, any move that is not leftward keeps
										// right and drags the origin along. Turning left needs the
										// full threshold.
										if(finalTouchPosition.x >= previousTouchPosition.x)
										{
											movingRight = true;
											previousTouchPosition = finalTouchPosition;
										}
										else if(finalTouchPosition.x < previousTouchPosition.x && (previousTouchPosition.x - finalTouchPosition.x >= Screen.width * thumbRollThreshold))
										{
											movingLeft = true;
											previousTouchPosition = finalTouchPosition;
										}
										else
										{
											movingRight = wasMovingInDirectionBefore;
											movingLeft = wasMovingLeftInDirectionBefore;
										}
									}
									else if(wasMovingLeftInDirectionBefore)
									{
										// Mirrors the right-moving case: staying or moving left
										// keeps left, and turning right needs the full threshold.
										if(finalTouchPosition.x > previousTouchPosition.x && (finalTouchPosition.x - previousTouchPosition.x >= Screen.width * thumbRollThreshold))
										{
											movingRight = true;
											previousTouchPosition = finalTouchPosition;
										}
										else if(finalTouchPosition.x <= previousTouchPosition.x)
										{
											movingLeft = true;
											previousTouchPosition = finalTouchPosition;
										}

										else
										{
											movingRight = wasMovingInDirectionBefore;
											movingLeft = wasMovingLeftInDirectionBefore;
										}
									}
								}
								else if(touch.phase == TouchPhase.Stationary)
								{
									// A still finger keeps last frame's direction.
									atLeastOneTouchIsAbleToChangeDirections = true;
									movingRight = wasMovingInDirectionBefore;
									movingLeft = wasMovingLeftInDirectionBefore;
								}
								if(touch.phase == TouchPhase.Began)
								{
									// On Began the triangles jump to the touch point; afterwards
									// only their x follows the origin.
									movementTrianglesSlider.anchoredPosition = previousTouchPosition;
								}
								else
								{
									Vector2 apos = movementTrianglesSlider.anchoredPosition;
									apos.x = previousTouchPosition.x;
									movementTrianglesSlider.anchoredPosition = apos;
								}
							}

							break;
						case MobileMovementTouchType.Static:
							
							touchIsInValidPosition = mobileButtonArea.nextItemDown || mobileButtonArea.pauseDown;
							
							
							if(touch.phase == TouchPhase.Began && !touchIsInValidPosition ||
							   touch.phase != TouchPhase.Began)
							{
								hasBeenTouched = true;
							}
							if(touch.phase == TouchPhase.Began && !touchIsInValidPosition)
							{
								RectTransform movementTrianglesStaticRect = movementTrianglesStatic.GetComponent<RectTransform>();
								// The reference is the arrows' anchor in pixels. For example,
								// anchor (0.25, 0.25) on 1920x1080 gives (480, 270).
								previousTouchPosition = new Vector2(Screen.width* movementTrianglesStaticRect.anchorMin.x, Screen.height* movementTrianglesStaticRect.anchorMin.y);
								atLeastOneTouchIsAbleToChangeDirections = true;
								touchBeganWasValid = true;
							}
							if(touchBeganWasValid)
							{
								// Began is included, so a direction is set on the first frame.
								// There is no threshold: the finger's side of the reference
								// decides, and an exact tie from rest keeps both flags false.
								if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Began)
								{
									atLeastOneTouchIsAbleToChangeDirections = true;
									if(!wasMovingInDirectionBefore && !wasMovingLeftInDirectionBefore)
									{
										if(finalTouchPosition.x > previousTouchPosition.x)
										{
											movingRight = true;
										}
										else if(finalTouchPosition.x < previousTouchPosition.x)
										{
											movingLeft = true;
										}
										else	
										{
											movingRight = wasMovingInDirectionBefore;
											movingLeft = wasMovingLeftInDirectionBefore;
										}
									}
									else if(wasMovingInDirectionBefore)
									{
										if(finalTouchPosition.x >= previousTouchPosition.x)
										{
											movingRight = true;
										}
										else if(finalTouchPosition.x < previousTouchPosition.x)
										{
											movingLeft = true;
										}
										else
										{
											movingRight = wasMovingInDirectionBefore;
											movingLeft = wasMovingLeftInDirectionBefore;
										}
									}
									else if(wasMovingLeftInDirectionBefore)
									{
										if(finalTouchPosition.x > previousTouchPosition.x)
										{
											movingRight = true;
										}
										else if(finalTouchPosition.x <= previousTouchPosition.x)
										{
											movingLeft = true;
										}
										
										else
										{
											movingRight = wasMovingInDirectionBefore;
											movingLeft = wasMovingLeftInDirectionBefore;
										}
									}
								}
								else if(touch.phase == TouchPhase.Stationary)
								{
									atLeastOneTouchIsAbleToChangeDirections = true;
									movingRight = wasMovingInDirectionBefore;
									movingLeft = wasMovingLeftInDirectionBefore;
								}
								

							}						
							
							break;
						}
					}
				}
			}
			else
			{
				//It can only reset to false if we know for sure every finger is off the screen
				touchBeganWasValid = false;
			}
			if(touchBeganWasValid)
			{
				if(hasBeenTouched)
				{
					switch(SettingsManager.Global.savedSettings.mobileMovementTouchType)
					{
						case MobileMovementTouchType.Slider:
							// The slider triangles appear only while fewer than 3 rooms have been
							// created, a touch can steer, CanDoStuff holds, and neither the weapon
							// wheel nor massiveGui is active. They hide when steering stops or
							// those conditions fail, whatever the room count.
							if(hero.levelCreator.roomsCreated.Count < 3 && atLeastOneTouchIsAbleToChangeDirections && hero.CanDoStuff() && !movementTrianglesSlider.gameObject.activeSelf && !hero.ui.weaponWheel.IsActive() && !hero.ui.massiveGui.gameObject.activeSelf)
						{
							movementTrianglesSlider.gameObject.SetActive(true);
						}
						else if(movementTrianglesSlider.gameObject.activeSelf)
						{
							if(!hero.CanDoStuff() || !atLeastOneTouchIsAbleToChangeDirections || hero.ui.weaponWheel.IsActive() || hero.ui.massiveGui.gameObject.activeSelf)
							{
								movementTrianglesSlider.gameObject.SetActive(false);
							}
						}
						break;
						case MobileMovementTouchType.Static:
						// The static triangles need no steering touch; they show whenever
						// CanDoStuff holds and no weapon wheel or massiveGui is active.
						if(hero.CanDoStuff() && !movementTrianglesStatic.gameObject.activeSelf && !hero.ui.weaponWheel.IsActive() && !hero.ui.massiveGui.gameObject.activeSelf)
						{
							movementTrianglesStatic.gameObject.SetActive(true);
						}
						else if(movementTrianglesStatic.gameObject.activeSelf)
						{
							if(!hero.CanDoStuff() || hero.ui.weaponWheel.IsActive() || hero.ui.massiveGui.gameObject.activeSelf)
							{
								// They are never hidden while the position editor is open, so they
								// stay visible for dragging.
								if(!(MobileButtonPositionEditor.Global && MobileButtonPositionEditor.Global.gameObject.activeSelf))
								{
									movementTrianglesStatic.gameObject.SetActive(false);
								}
							}
						}
						break;
					}
				}
				else if(hero.ui.massiveGui.gameObject.activeSelf || hero.ui.weaponWheel.IsActive())
				{
					// A valid touch while massiveGui or the weapon wheel is active still marks the
					// area as touched.
					hasBeenTouched = true;
				}
			}

			
			if(SettingsManager.Global.savedSettings.mobileMovementTouchType == MobileMovementTouchType.Static)
			{
				// In the editor both arrows stay idle; otherwise the active colour marks the
				// current direction.
				bool isInPositionEditor = (MobileButtonPositionEditor.Global && MobileButtonPositionEditor.Global.gameObject.activeSelf);
				if(isInPositionEditor)
				{
					staticMovementArrowLeftImage.color = staticMovementColorIdle;
					staticMovementArrowRightImage.color = staticMovementColorIdle;
					
				}
				else if(movingLeft)
				{
					staticMovementArrowLeftImage.color = staticMovementColorActive;
					staticMovementArrowRightImage.color = staticMovementColorIdle;
				}
				else if(movingRight)
				{
					staticMovementArrowLeftImage.color = staticMovementColorIdle;
					staticMovementArrowRightImage.color = staticMovementColorActive;
				}
				else
				{
					staticMovementArrowLeftImage.color = staticMovementColorIdle;
					staticMovementArrowRightImage.color = staticMovementColorIdle;
				}
			}
		}
	}
}
