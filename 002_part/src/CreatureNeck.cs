/*
 * Rocks the neck between rest and a 1.5° z tilt, one SmoothStepHelper per half swing. Flinching or
 * an active hero conversation freezes the pose, but the timer and direction still advance.
 */
using UnityEngine;

public class CreatureNeck : MonoBehaviour {

	public SmoothStepHelper ssh;

	public bool movingUp;
	public float duration;
	public Quaternion q;
	public Creature creature;
	public Hero hero;

	public void Start()
	{
		Vector3 newLocalEulerAngles = transform.localEulerAngles;
		newLocalEulerAngles.z = 1.5f;
		transform.localEulerAngles = newLocalEulerAngles;

		// Keeps the tilted rotation as the swing target, then resets to rest so the first swing
		// starts there.
		q = transform.localRotation;

		transform.localRotation = Quaternion.identity;

		BeginMoving();
	}

	public void BeginMoving()
	{
		ssh = SmoothStepHelper.CreateWithDuration( duration );
	}

	public void LateUpdate()
	{
		if( creature == null
			|| !creature.isFlinching ) {

			if( hero == null
				|| hero.currentConversation == null ) {

				float per = ssh.GetPercentage();

				if( movingUp )
				{
					transform.localRotation = Quaternion.Lerp( Quaternion.identity, q, Mathf.SmoothStep( 0f, 1f, per ) );
				}
				else
				{
					transform.localRotation = Quaternion.Lerp( q, Quaternion.identity, Mathf.SmoothStep( 0f, 1f, per ) );
				}
			}
		}

		// This check runs even while frozen, so the direction keeps alternating.
		if( ssh.IsDone() )
		{
			movingUp = ! movingUp;

			BeginMoving();
		}
	}
}
