/*
 * Global flag raised by SetTrue and kept up until its 0.5 timer is done; the component is enabled
 * only while the flag is up, so LateUpdate polls only then.
 */
using UnityEngine;

public class ControllerWasConnectedThisFrame : MonoBehaviour 
{
	public static ControllerWasConnectedThisFrame Global;
	public bool isTrue = false;
	public Timer timer = new Timer();

	private void Awake()
	{
		ControllerWasConnectedThisFrame.Global = this;
		this.enabled = false;
	}

	public void SetTrue()
	{
		this.isTrue = true;
		this.enabled = true;
		this.timer.SetNewDuration(0.5f);
	}

	private void LateUpdate()
	{
		if(this.timer.IsDone == false)
			return;

		this.isTrue = false;
		this.enabled = false;
	}
}
