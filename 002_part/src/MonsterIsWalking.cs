/*
 * Gives a walking wobble. While enabled, Tilt switches the z angle between 1.4 and 358.6 degrees
 * (-1.4) every 0.15 s, skipping the change while stunned; disabling cancels the loop and levels
 * the monster.
 */
using UnityEngine;

public class MonsterIsWalking : MonoBehaviour 
{
	public Monster monster;

	public void Awake()
	{
		monster = GetComponent<Monster>();
	}
	
	public void OnEnable()
	{
		CancelInvoke();
		Tilt();
	}
	
	public void OnDisable()
	{
		CancelInvoke();
		Vector3 localAngle = transform.localEulerAngles;
		localAngle.z = 0.0f;
		transform.localEulerAngles = localAngle;
	}
	
	public void Tilt()
	{
		if( gameObject.activeSelf )
		{
			bool tilt = true;
			if(monster && monster.monsterIsStunned && monster.monsterIsStunned.isStunned)
			{
				tilt = false;
			}
			
				if(tilt)
				{
					// An angle above 340 means it is currently tilted to 358.6, so it swings to
					// 1.4.
					if( transform.localEulerAngles.z > 340.0f )
					{
						Vector3 localAngle = transform.localEulerAngles;
						localAngle.z = 1.4f;
						transform.localEulerAngles = localAngle;
					}
					else
					{
						Vector3 localAngle = transform.localEulerAngles;
						localAngle.z = 358.6f;
						transform.localEulerAngles = localAngle;
					}
				}
			Invoke("Tilt", 0.15f);
		}
		else
		{
			this.enabled = false;
		}
	}
}
