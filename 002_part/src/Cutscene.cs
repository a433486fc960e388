/*
 * Runs the shared presentation of a cutscene: letterbox bars, subtitles typed out character by
 * character, a repeating voice blip, and a smoothed camera pan and zoom. StartCutscene sizes the
 * bars and takes control away from the camera container. PanToTarget reparents the container's
 * target under an object and enables this component, so Update eases position and orthographic
 * size until the helper finishes, then disables itself. DisplayNextDialogueCharacter and
 * PlayVocalSource each reschedule themselves with Invoke. EndCutscene fades to black, and after a
 * delay EndCutscenePart2 restores the camera, calls the active controller's Finish and clears
 * every hero's controller reference.
 */
using System;
using UnityEngine;

public class Cutscene : MonoBehaviour
{
	public MyUI ui;

	public SmoothStepHelper ssh;

	public float origCameraSize;

	public float targetCameraSize;

	public Vector3 ccOrigPosition;

	public GUITexture blackBarTop;

	public GUITexture blackBarBottom;

	public GUIText dialogue;

	public string textToDisplay;

	/// <summary>
	/// Number of characters shown so far; callers reset it to 0 before the first
	/// DisplayNextDialogueCharacter call.
	/// </summary>
	public int substringPosition;

	public bool isWritingDialogue;

	public bool isPlayingEvent;

	public TalkingPoint talkingPoint;

	public CutsceneRigidbodyJumper rigidbodyJumper;

	/// <summary>
	/// When set, the remaining characters are revealed by recursion within one call instead of one
	/// per 0.025 s Invoke.
	/// </summary>
	public bool hurryUp;

	public void Awake()
	{
		ui = MyUI.GetUI();
	}

	/// <summary>
	/// The previous speaker's talking point is disabled first, which stops its PlayVocalSource
	/// loop; passing null just clears the speaker.
	/// </summary>
	public void SetTalkingPoint(TalkingPoint newTalkingPoint)
	{
		if (talkingPoint != null)
		{
			talkingPoint.enabled = false;
		}
		talkingPoint = newTalkingPoint;
	}

	public void PlayVocalSource()
	{
		if (talkingPoint != null && talkingPoint.vocalSource != null)
		{
			if (talkingPoint.enabled)
			{
				// Each blip gets a random pitch from 0.9 to 1.1 and repeats every 0.095 s until
				// the talking point is disabled.
				talkingPoint.vocalSource.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
				ui.vm.PlaySoundEffect(talkingPoint.vocalSource);
				Invoke("PlayVocalSource", 0.095f);
			}
		}
	}

	public void DisplayNextDialogueCharacter()
	{
		// The <= lets the position reach Length, so the last call gets an empty hiddenText and
		// ends typing.
		if (substringPosition <= textToDisplay.Length)
		{
			// Example: with "No!" and position 1, revealedText is "N" and hiddenText is "o!".
			string revealedText = textToDisplay.Substring(0, substringPosition);
			string hiddenText = textToDisplay.Substring(revealedText.Length);
			// The unrevealed part stays in the string, coloured black, rather than being cut off.
			dialogue.text = revealedText + "<color=black>" + hiddenText + "</color>";
			substringPosition++;
			if (hiddenText.Length == 0)
			{
				isWritingDialogue = false;
				hurryUp = false;
				if (talkingPoint != null && talkingPoint.enabled)
				{
					talkingPoint.enabled = false;
				}
				return;
			}
			// The first character that is not the last re-enables the speaker and starts the voice
			// loop; an empty text returns before reaching here.
			if (talkingPoint != null && !talkingPoint.enabled)
			{
				talkingPoint.enabled = true;
				PlayVocalSource();
			}
			if (hurryUp)
			{
				DisplayNextDialogueCharacter();
			}
			else
			{
				Invoke("DisplayNextDialogueCharacter", 0.025f);
			}
		}
	}

	public void StartCutscene()
	{
		ui.bigRoomText.gameObject.SetActive(false);
		ui.cameraContainer.enabled = false;
		Rect pixelInset = blackBarTop.pixelInset;
		pixelInset.width = Screen.width;
		// The top bar gets minus a quarter of the screen height and the bottom bar plus a quarter,
		// e.g. -180 and 180 on a 720 px screen.
		pixelInset.height = (float)(-Screen.height) / 4f;
		blackBarTop.pixelInset = pixelInset;
		Rect pixelInset2 = blackBarBottom.pixelInset;
		pixelInset2.width = Screen.width;
		pixelInset2.height = (float)Screen.height / 4f;
		blackBarBottom.pixelInset = pixelInset2;
		Vector2 pixelOffset = dialogue.pixelOffset;
		// The subtitle sits 50 px under the bottom bar's height, e.g. 180 - 50 = 130.
		pixelOffset.y = blackBarBottom.pixelInset.height - 50f;
		dialogue.pixelOffset = pixelOffset;
		ui.cutsceneBlackBars.SetActive(true);
	}

	public void PanToTarget(GameObject target, float cameraSize, float zoomDuration)
	{
		ui.cameraContainer.target.transform.parent = target.transform;
		ui.cameraContainer.target.transform.localPosition = Vector3.zero;
		// This is the start point for the Lerp in Update.
		ccOrigPosition = ui.cameraContainer.transform.position;
		ssh = SmoothStepHelper.CreateWithDuration(zoomDuration);
		origCameraSize = Camera.main.orthographicSize;
		targetCameraSize = cameraSize;
		// Enabling this component starts the Update easing, and CutsceneController.Update will not
		// advance on a press until it turns itself off.
		GetComponent<Cutscene>().enabled = true;
	}

	public void EndCutscene()
	{
		dialogue.text = string.Empty;
		ui.bigBlackScreenOverlay.useCutsceneDuration = true;
		ui.bigBlackScreenOverlay.ShowOverlay();
		// Waits 0.1 s longer than the overlay fade before restoring the camera.
		Invoke("EndCutscenePart2", BigBlackScreenOverlay.quickCutsceneDuration + 0.1f);
	}

	public void EndCutscenePart2()
	{
		Hero hero = Hero.GetHero();
		if (hero.cutsceneController != null)
		{
			hero.cutsceneController.Finish();
		}
		ui.cutsceneBlackBars.SetActive(false);
		ui.cameraContainer.target.transform.parent = ui.cameraContainer.hero.transform;
		ui.cameraContainer.target.transform.localPosition = Vector3.zero;
		ui.cameraContainer.SetSize(ui.cameraContainer.targetSize);
		ui.cameraContainer.transform.position = ui.cameraContainer.target.transform.position;
		ui.cameraContainer.enabled = true;
		ui.bigBlackScreenOverlay.HideOverlay(hero);
		ui.bigBlackScreenOverlay.useCutsceneDuration = false;
		System.Collections.Generic.List<Hero> heroes = hero.ui.gameInfo.heroes;
		foreach (Hero eachHero in heroes)
		{
			eachHero.cutsceneController = null;
		}
	}

	public void Update()
	{
		float percentage = ssh.GetPercentage();
		// The end point is read live each frame, so a moving target is still tracked.
		ui.cameraContainer.transform.position = Vector3.Lerp(ccOrigPosition, ui.cameraContainer.target.transform.position, Mathf.SmoothStep(0f, 1f, percentage));
		Camera[] allCameras = Camera.allCameras;
		foreach (Camera camera in allCameras)
		{
			// Only cameras that are direct children of the container are zoomed.
			if (camera.transform.parent == ui.cameraContainer.transform)
			{
				camera.orthographicSize = Mathf.SmoothStep(origCameraSize, targetCameraSize, percentage);
			}
		}
		if (ssh.IsDone())
		{
			GetComponent<Cutscene>().enabled = false;
		}
	}
}
