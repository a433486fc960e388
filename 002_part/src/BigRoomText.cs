using UnityEngine;

/// <summary>
/// Large room title shown when a room is revealed. It fades in, holds, then fades out and switches
/// itself off; isShowing is false once the fade out has begun.
/// </summary>
public class BigRoomText : MonoBehaviour
{
	public GUIText text;
	public float fadeDuration = 0.5f;
	public float holdDuration = 2f;
	public bool isShowing;
	public bool isHiding;
	public SmoothStepHelper ssh;

	/// <summary>
	/// Shows the name the room name GUI already holds, so LevelCreator.UpdateRoomNameGUI must have
	/// run first.
	/// </summary>
	public void Show()
	{
		text.text = Hero.GetHero().ui.roomName.GetComponent<GUIText>().text;
		isShowing = true;
		isHiding = false;
		ssh = SmoothStepHelper.CreateWithDuration(fadeDuration);
		SetAlpha(0f);
		gameObject.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", fadeDuration + holdDuration);
	}

	public void Hide()
	{
		CancelInvoke("Hide");
		isShowing = false;
		isHiding = true;
		ssh = SmoothStepHelper.CreateWithDuration(fadeDuration);
	}

	public void Update()
	{
		if (isShowing)
		{
			SetAlpha(Mathf.SmoothStep(0f, 1f, ssh.GetPercentage()));
		}
		else if (isHiding)
		{
			SetAlpha(Mathf.SmoothStep(1f, 0f, ssh.GetPercentage()));
			if (ssh.IsDone())
			{
				isHiding = false;
				gameObject.SetActive(false);
			}
		}
	}

	public void SetAlpha(float alpha)
	{
		Color color = text.color;
		color.a = alpha;
		text.color = color;
	}
}
