/*
 * Slides one elevator door up or down over 0.25 s with a smooth-step. InitOpen and InitClosed set
 * the two positions from the current transform, place the door and disable the component. Open and
 * Close choose the direction in isOpening, restart the timer and enable the component so that
 * Update animates the door. When the timer ends, Update flips isOpen, emits sparks, plays the
 * close sound if wanted, and disables itself. Update relies on ssh being set by Open or Close
 * first.
 */
using Prime31;
using UnityEngine;

public class ElevatorDoor : MonoBehaviour
{
	public void InitOpen()
	{
		// The closed position is 1 unit above the current y and the open position 3 above that.
		// For example, y 10 gives closed 11 and open 14.
		this.closedPosition = base.transform.position + new Vector3(0f, 1f, 0f);
		this.openPosition = this.closedPosition + new Vector3(0f, 3f, 0f);
		this.isOpen = true;
		base.transform.position = this.openPosition;
		base.GetComponent<ElevatorDoor>().enabled = false;
	}

	public void InitClosed()
	{
		this.closedPosition = base.transform.position + new Vector3(0f, 1f, 0f);
		this.openPosition = this.closedPosition + new Vector3(0f, 3f, 0f);
		this.isOpen = false;
		base.transform.position = this.closedPosition;
		base.GetComponent<ElevatorDoor>().enabled = false;
	}

	public void Open()
	{
		this.isOpening = true;
		this.ssh = SmoothStepHelper.CreateWithDuration(0.25f);
		base.GetComponent<ElevatorDoor>().enabled = true;
		// The hero is looked up lazily because it is only needed for sound and vibration.
		if (this.hero == null)
		{
			this.hero = Hero.GetHero();
		}
		if (this.playSound)
		{
			this.hero.ui.vm.PlaySoundEffect(this.openedSound);
			foreach (Hero hero in this.hero.ui.gameInfo.heroes)
			{
				hero.vibrator.AddVibration(0.75f, 0.2f);
			}
		}
	}

	public void Close()
	{
		this.isOpening = false;
		this.ssh = SmoothStepHelper.CreateWithDuration(0.25f);
		base.GetComponent<ElevatorDoor>().enabled = true;
	}

	public void Update()
	{
		if (this.isOpening)
		{
			Vector3 position = base.transform.position;
			position.y = Mathf.SmoothStep(this.closedPosition.y, this.openPosition.y, this.ssh.GetPercentage());
			base.transform.position = position;
		}
		else
		{
			Vector3 position2 = base.transform.position;
			position2.y = Mathf.SmoothStep(this.openPosition.y, this.closedPosition.y, this.ssh.GetPercentage());
			base.transform.position = position2;
		}
		if (this.ssh.IsDone())
		{
			// isOpen still holds the state before this move, so true here means the door has just
			// finished closing.
			if (this.isOpen)
			{
				if (this.hero == null)
				{
					this.hero = Hero.GetHero();
				}
				if (this.playSound)
				{
					this.hero.ui.vm.PlaySoundEffect(this.closedSound);
				}
				this.sparksOnClosed.Emit(20);
				this.isOpen = false;
			}
			else
			{
				this.sparksOnOpened.Emit(20);
				this.isOpen = true;
			}
			// Once disabled, Update stops until the next Open or Close.
			base.GetComponent<ElevatorDoor>().enabled = false;
		}
	}

	public SmoothStepHelper ssh;

	public bool isOpening;

	public bool isOpen;

	public Vector3 closedPosition;

	public Vector3 openPosition;

	public AudioSource closedSound;

	public AudioSource openedSound;

	public ParticleSystem sparksOnClosed;

	public ParticleSystem sparksOnOpened;

	public Hero hero;

	public bool playSound;
}
