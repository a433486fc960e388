/*
 * Drives the hero's walking cycle: Tilt reschedules itself with Invoke, and each pass checks the
 * feet for a "Block" collider, rocks the body between two small z angles and plays a footstep on
 * one of the two swings. Update only switches the feet dust on or off, using the standing flag
 * Tilt last set and whether the hero has a parent transform. OnEnable starts the cycle. OnDisable
 * cancels the pending Invoke and levels the body, so enabling and disabling this component starts
 * and stops walking.
 */
using System;
using UnityEngine;

public class HeroIsWalking : MonoBehaviour
{
	public CircleCollider2D feetFloorCollider;

	public Hero hero;
	/// <summary>
	/// OverlapCircleNonAlloc fills at most this many slots, so any colliders beyond the first 10
	/// are ignored.
	/// </summary>
	public Collider2D[] collider2DNonAllocs = new Collider2D[10];
	public bool isStandingOnFloor;

	public void Awake()
	{
		this.hero = this.GetComponent<Hero>();
		this.collider2DNonAllocs = new Collider2D[10];
	}

	public void OnEnable()
	{
		// Cancelling first keeps a re-enable from leaving two Tilt chains running at once.
		base.CancelInvoke();
		this.hero.feetDust.enableEmission = true;
		this.Tilt();
	}

	public void OnDisable()
	{
		base.CancelInvoke();
		Vector3 localEulerAngles = base.transform.localEulerAngles;
		localEulerAngles.z = 0f;
		base.transform.localEulerAngles = localEulerAngles;
		this.hero.feetDust.enableEmission = false;
	}

	public void Update()
	{
		if (this.isStandingOnFloor && this.hero.transform.parent == null)
		{
			this.hero.feetDust.enableEmission = true;
		}
		else
		{
			this.hero.feetDust.enableEmission = false;
		}
	}

	public void Tilt()
	{
		// Layer mask 1 limits the probe to colliders on layer 0.
		int hitCount = Physics2D.OverlapCircleNonAlloc(this.feetFloorCollider.transform.position, this.feetFloorCollider.radius, this.collider2DNonAllocs, 1);
		this.isStandingOnFloor = false;
		bool onElevatorPlatform = false;
		if (hitCount > 0)
		{
			for (int i = 0; i < hitCount; i++)
			{
				Collider2D collider2D = this.collider2DNonAllocs[i];
				// The first "Block" hit decides both the standing flag and the elevator check, and
				// the loop stops there.
				if (collider2D.gameObject.CompareTag("Block"))
				{
					this.isStandingOnFloor = true;

					if (collider2D.gameObject.name == "ElevatorPlatformBottom")
					{
						onElevatorPlatform = true;
					}

					break;
				}
			}
		}
		if (this.isStandingOnFloor)
		{
			// A z above 340 means the body is at 358.6 (a tilt of -1.4), so it swings to 1.4 with
			// no sound; any other z, such as 0 on the first pass, goes to 358.6 and plays a step,
			// giving one footstep every two passes.
			if (base.transform.localEulerAngles.z > 340f)
			{
				Vector3 localEulerAngles = base.transform.localEulerAngles;
				localEulerAngles.z = 1.4f;
				base.transform.localEulerAngles = localEulerAngles;
			}
			else
			{
				Vector3 localEulerAngles2 = base.transform.localEulerAngles;
				localEulerAngles2.z = 358.6f;
				base.transform.localEulerAngles = localEulerAngles2;
				if (onElevatorPlatform == true)
				{
					this.hero.elevatorFootstepSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
					// With sfxLevel 10 the volume is 0.33, and stealth halves it to 0.165; with
					// sfxLevel 5 the volumes are 0.165 and 0.0825.
					this.hero.elevatorFootstepSound.volume = ((!this.hero.isStealthed) ? 0.33f : 0.165f) * (this.hero.ui.vm.sfxLevel * 0.1f);
					this.hero.ui.vm.PlaySoundEffect(this.hero.elevatorFootstepSound);
				}
				else
				{
					this.hero.footstepSound.pitch = UnityEngine.Random.Range(0.8f, 1f);
					this.hero.footstepSound.volume = ((!this.hero.isStealthed) ? 0.5f : 0.25f) * (this.hero.ui.vm.sfxLevel * 0.1f);
					this.hero.ui.vm.PlaySoundEffect(this.hero.footstepSound);
				}
			}
		}
		else
		{
			Vector3 localEulerAngles3 = base.transform.localEulerAngles;
			localEulerAngles3.z = 0f;
			base.transform.localEulerAngles = localEulerAngles3;
		}
		// The next pass waits 0.2 s with the shield raised and feelers present, 0.15 s with the
		// shield raised or the flamethrower in use, and 0.1 s otherwise.
		float tiltDelay = 0f;
		if (this.hero.shield.IsRaised())
		{
			if (this.hero.feelers.Count > 0)
			{
				tiltDelay = 0.2f;
			}
			else
			{
				tiltDelay = 0.15f;
			}
		}
		else if (this.hero.isUsingFlamethrower)
		{
			tiltDelay = 0.15f;
		}
		else
		{
			tiltDelay = 0.1f;
		}
		base.Invoke("Tilt", tiltDelay);
	}
}
