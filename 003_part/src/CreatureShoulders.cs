/*
 * Bobs an object up and down by 0.0165 local units while rocking it between +1.5 and -1.5 degrees
 * around z. The direction reverses each time a SmoothStepHelper timer lasting duration runs out.
 */
using UnityEngine;

public class CreatureShoulders : MonoBehaviour 
{
	public SmoothStepHelper ssh;
	public bool movingUp;
	public float duration;

	public float origY;
	public Quaternion qA;
	public Quaternion qB;


	public void Start () {
		// Each end rotation is built by setting the z angle and reading localRotation back; the
		// rotation is then reset to identity.
		Vector3 tempAngles = transform.localEulerAngles;
		tempAngles.z = 1.5f;
		transform.localEulerAngles = tempAngles;
		
		qA = transform.localRotation;
		
		Vector3 tempAngles2 = transform.localEulerAngles;
		tempAngles2.z = -1.5f;
		transform.localEulerAngles = tempAngles2;
		
		qB = transform.localRotation;

		transform.localRotation = Quaternion.identity;

		origY = transform.localPosition.y;

		BeginMoving ();

		// Pulling endTime back by a random amount up to duration shortens the first half-cycle, so
		// separate instances start out of phase.
		ssh.endTime -= Random.Range (0, duration);
	}

	public void BeginMoving () {
		ssh = SmoothStepHelper.CreateWithDuration (duration);
	}

	public void Update () {
		float percentage = ssh.GetPercentage();
		if (movingUp == true) {
			Vector3 tempLoc = transform.localPosition;
			tempLoc.y = origY + Mathf.SmoothStep (0, 0.0165f, percentage);
			transform.localPosition = tempLoc;

			transform.localRotation = Quaternion.Lerp (qA, qB, Mathf.SmoothStep (0, 1, percentage));
		}
		else {
			Vector3 tempLoc = transform.localPosition;
			tempLoc.y = origY + Mathf.SmoothStep (0.0165f, 0, percentage);
			transform.localPosition = tempLoc;

			transform.localRotation = Quaternion.Lerp (qB, qA, Mathf.SmoothStep (0, 1, percentage));
		}

		if (Time.time >= ssh.endTime) {
			// Flips the direction and starts a fresh timer from the current time, so any overshoot
			// past endTime is dropped.
			movingUp = (movingUp) ? false : true;
			BeginMoving ();
		}
	}
}
