/*
 * Bobs the object's local Y between -0.5 and 0.5, easing each leg over duration seconds. Because
 * movingUp starts false, the first leg goes up, and each finished leg flips direction.
 */
using UnityEngine;

public class JazzaBody : MonoBehaviour
{
	public float duration;
	public SmoothStepHelper ssh;
	public bool movingUp;
	public float yA;
	public float yB;

	public JazzaBody(){}
	public void Start()
	{
		ChangeDirection();
	}
	
	public void Update()
	{
		Vector3 localPosition = base.transform.localPosition;
		localPosition.y = Mathf.SmoothStep(yA, yB, ssh.GetPercentage());
		base.transform.localPosition = localPosition;

		if(ssh.IsDone())
		{
			ChangeDirection();
		}
	}

	public void ChangeDirection()
	{
		ssh = SmoothStepHelper.CreateWithDuration(duration);

		if(movingUp)
		{
			movingUp = false;
			yA = 0.5f;
			yB = -0.5f;
		}
		else
		{
			movingUp = true;
			yA = -0.5f;
			yB = 0.5f;
		}
	}
}
