/*
 * Eases both shoulders from their current rotation back to the Conductor's default angles over 0.4
 * × attackSpeed seconds, then disables itself. BeginLowering starts it, either directly or after a
 * short random delay.
 */
using UnityEngine;

public class ConductorIsLoweringArms : MonoBehaviour
{
	#region Members
	
	public Conductor conductor;
	public SmoothStepHelper ssh;
	public Quaternion leftShoulderStartQ;
	public Quaternion leftShoulderEndQ;
	public Quaternion rightShoulderStartQ;
	public Quaternion rightShoulderEndQ;
	
	#endregion
	
	#region ConductorIsLoweringArms methods
	
	public void BeginLowering()
	{
		this.ssh = SmoothStepHelper.CreateWithDuration(0.40f * this.conductor.attackSpeed);
		// Reads the end rotations by briefly applying the default Euler angles, then restores the
		// start rotations so nothing jumps this frame.
		this.leftShoulderStartQ = this.conductor.leftShoulder.transform.localRotation;
		this.rightShoulderStartQ = this.conductor.rightShoulder.transform.localRotation;
		this.conductor.leftShoulder.transform.localEulerAngles = this.conductor.leftShoulderDefaultLocalEulers;
		this.conductor.rightShoulder.transform.localEulerAngles = this.conductor.rightShoulderDefaultLocalEulers;
		this.leftShoulderEndQ = this.conductor.leftShoulder.transform.localRotation;
		this.rightShoulderEndQ = this.conductor.rightShoulder.transform.localRotation;
		this.conductor.leftShoulder.transform.localRotation = this.leftShoulderStartQ;
		this.conductor.rightShoulder.transform.localRotation = this.rightShoulderStartQ;
		this.GetComponent<ConductorIsLoweringArms>().enabled = true;
	}
	
	#endregion
	
	#region MonoBehaviour methods
	
	public void Update()
	{
		var percentage = this.ssh.GetPercentage();
		// The helper's percentage is smoothed again, so both arms start and stop gently; for
		// example, 0.25 becomes 0.15625.
		var smoothPercentage = Mathf.SmoothStep(0.0f, 1.0f, percentage);
		this.conductor.leftShoulder.transform.localRotation = Quaternion.Slerp(this.leftShoulderStartQ, this.leftShoulderEndQ, smoothPercentage);
		this.conductor.rightShoulder.transform.localRotation = Quaternion.Slerp(this.rightShoulderStartQ, this.rightShoulderEndQ, smoothPercentage);
		
		if(this.ssh.IsDone())
		{
			this.GetComponent<ConductorIsLoweringArms>().enabled = false;
		}
	}
	
	public void LowerArmsInAMoment()
	{
		// Lowers the arms after a delay of 0.35 to 0.45 s; Conductor calls this when it leaves the
		// screen.
		Invoke("BeginLowering",Random.Range(0.35f,0.45f));
	}

	#endregion
}
