/*
 * While enabled and the archer is not stunned, eases the fake arrow's x from its shared start
 * value to 2.5, then disables itself.
 */
using UnityEngine;

public class ArcherIsPullingBack : MonoBehaviour
{
	public Archer archer;

	public SmoothStepHelper ssh;

	public void OnEnable ()
	{
		// Restarts the 0.75-second timing each time the component is enabled.
		ssh = SmoothStepHelper.CreateWithDuration (0.75f);
	}

	public void Update ()
	{
		if (archer.monster.monsterIsStunned.isStunned)
		{
			return;
		}
		var v = archer.fakeArrow.transform.localPosition;
		v.x = Mathf.SmoothStep (ArcherArrowFake.origLocalPositionX, 2.5f, ssh.GetPercentage ());
		archer.fakeArrow.transform.localPosition = v;

		if (Time.time >= ssh.endTime)
		{
			GetComponent<ArcherIsPullingBack> ().enabled = false;
		}
	}

}
