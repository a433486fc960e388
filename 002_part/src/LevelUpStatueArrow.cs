/*
 * Bobbing arrow over the statue. It shows while any hero holds soul groups and the statue is idle,
 * and hides otherwise. Each time it is shown the timer restarts, and while it is on screen it
 * follows one eased cycle of that timer, restarting the timer at the end of each cycle.
 */
using UnityEngine;

public class LevelUpStatueArrow : MonoBehaviour
{
	public LevelUpStatue statue;

	public SpriteRenderer spriteRenderer;

	public SmoothStepHelper ssh;

	[Header("Arrow Positions")]
	public Vector3 basePosition;

	public Vector3 highPosition;

	public float duration;

	private void LateUpdate()
	{
		bool active = false;
		for (int i = 0; i < GameInfo.global.heroes.Count; i++)
		{
			Hero hero = GameInfo.global.heroes[i];
			if (hero.soulGroups.Count > 0)
			{
				active = true;
				break;
			}
		}
		if (this.spriteRenderer.gameObject.activeSelf && (!active || this.statue.isBusy))
		{
			this.spriteRenderer.gameObject.SetActive(false);
		}
		else if (active && !this.spriteRenderer.gameObject.activeSelf && !this.statue.isBusy)
		{
			this.ssh = SmoothStepHelper.CreateWithDuration(this.duration);
			this.spriteRenderer.gameObject.SetActive(true);
		}
		if (this.spriteRenderer.gameObject.activeSelf && this.spriteRenderer.isVisible)
		{
			// Both halves use the same eased percentage. At 0.5 the arrow sits halfway between
			// basePosition and highPosition, and at 1 it is back at basePosition, so that halfway
			// point is the top of each cycle.
			if (this.ssh.GetPercentage() <= 0.5f)
			{
				this.spriteRenderer.transform.localPosition = Vector3.Lerp(this.basePosition, this.highPosition, Mathf.SmoothStep(0f, 1f, this.ssh.GetPercentage()));
			}
			else
			{
				this.spriteRenderer.transform.localPosition = Vector3.Lerp(this.highPosition, this.basePosition, Mathf.SmoothStep(0f, 1f, this.ssh.GetPercentage()));
			}
			if (this.ssh.IsDone())
			{
				this.ssh = SmoothStepHelper.CreateWithDuration(this.duration);
			}
		}
	}
}
