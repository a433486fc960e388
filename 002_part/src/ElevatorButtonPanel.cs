/*
 * Runs one elevator ride as a timed sequence. Activate closes the door at the current end, parents
 * every hero to the elevator, turns off this panel's collider and schedules two calls:
 * PlayStartMovingSound after 0.5 s and StartMoving after 1.1 s. StartMoving creates the 2.5 s
 * smooth-step timer in ssh and enables this component so that Update starts moving the elevator.
 * When the timer finishes, Update unparents the heroes, opens the door at the other end, flips
 * isUp, stops the effects, restores the collider and disables itself. Update reads ssh, so it
 * depends on StartMoving having set it.
 */
using Prime31;
using UnityEngine;

public class ElevatorButtonPanel : MonoBehaviour
{
	public void Awake()
	{
		this.hero = Hero.GetHero();
		this.elevatorOrigPosition = this.elevator.transform.position;
		// The lower stop is 54 units below the position at load. isUp being true means the
		// elevator is at its original position.
		this.elevatorTargetPosition = this.elevatorOrigPosition + new Vector3(0f, -54f, 0f);
	}

	public void Activate(Hero newHero)
	{
		this.hero = newHero;
		this.hero.ui.combatLog.AddEntry("<color=#ebebc6>" + LanguageManager.GetString("Combat_YouActivatedTheElevator") + "</color>");
		this.elevator.topDoor.playSound = true;
		this.elevator.bottomDoor.playSound = true;
		// Only the door at the end the elevator is leaving closes here. The other door opens in
		// Update on arrival.
		if (this.elevator.isUp)
		{
			this.elevator.topDoor.Close();
		}
		else
		{
			this.elevator.bottomDoor.Close();
		}
		this.hero.transform.parent = this.elevator.transform;
		// The other heroes are moved onto the activating hero and parented too, so they all ride
		// together.
		foreach (Hero hero in this.hero.ui.gameInfo.heroes)
		{
			if (hero != this.hero)
			{
				hero.transform.position = this.hero.transform.position;
				hero.transform.parent = this.elevator.transform;
			}
		}
		// With the collider off, the panel cannot be activated again mid-ride. Update turns it
		// back on at arrival.
		base.GetComponent<BoxCollider2D>().enabled = false;
		this.hero.ui.vm.PlaySoundEffect(base.GetComponent<AudioSource>());
		this.glow.gameObject.SetActive(true);
		base.Invoke("PlayStartMovingSound", 0.5f);
		base.Invoke("StartMoving", 1.1f);
	}

	public void PlayStartMovingSound()
	{
		this.hero.ui.vm.PlaySoundEffect(this.elevator.startSound);
	}

	public void StartMoving()
	{
		this.ssh = SmoothStepHelper.CreateWithDuration(2.5f);
		foreach (Hero hero in this.hero.ui.gameInfo.heroes)
		{
			hero.vibrator.AddVibration(0.2f, 2.5f);
		}
		this.elevator.sparksBottom.enableEmission = true;
		this.elevator.sparksBottom.Play();
		this.elevator.sparksTop.enableEmission = true;
		this.elevator.sparksTop.Play();
		this.hero.ui.vm.PlaySoundEffect(this.elevator.movingSound);
		// Enabling this component is what starts Update running the ride.
		base.GetComponent<ElevatorButtonPanel>().enabled = true;
	}

	public void Update()
	{
		if (this.elevator.isUp)
		{
			Vector3 position = this.elevator.transform.position;
			// Going down eases y from the original to the target. For example, at 50% progress
			// SmoothStep gives the midpoint, 27 units below the start.
			position.y = Mathf.SmoothStep(this.elevatorOrigPosition.y, this.elevatorTargetPosition.y, this.ssh.GetPercentage());
			this.elevator.transform.position = position;
		}
		else
		{
			Vector3 position2 = this.elevator.transform.position;
			position2.y = Mathf.SmoothStep(this.elevatorTargetPosition.y, this.elevatorOrigPosition.y, this.ssh.GetPercentage());
			this.elevator.transform.position = position2;
		}
		if (this.ssh.IsDone())
		{
			foreach (Hero hero in this.hero.ui.gameInfo.heroes)
			{
				// Unparenting leaves the heroes at their arrival position when the elevator no
				// longer moves them.
				hero.transform.parent = null;
				hero.ShakeScreen();
			}
			if (this.elevator.isUp)
			{
				this.elevator.bottomDoor.Open();
				this.elevator.isUp = false;
			}
			else
			{
				this.elevator.topDoor.Open();
				this.elevator.isUp = true;
			}
			this.elevator.sparksBottom.enableEmission = false;
			this.elevator.sparksTop.enableEmission = false;
			// Continuous emission is switched off first, then a single burst of 100 sparks is
			// emitted from each end.
			this.elevator.sparksBottom.Emit(100);
			this.elevator.sparksTop.Emit(100);
			this.elevator.movingSound.Stop();
			this.hero.ui.vm.PlaySoundEffect(this.elevator.endSound);
			this.glow.gameObject.SetActive(false);
			base.GetComponent<BoxCollider2D>().enabled = true;
			// Disabling the component stops Update until the next StartMoving.
			base.GetComponent<ElevatorButtonPanel>().enabled = false;
		}
	}

	public Hero hero;

	public Elevator elevator;

	public SmoothStepHelper ssh;

	public Vector3 elevatorOrigPosition;

	public Vector3 elevatorTargetPosition;

	public SpriteRenderer glow;
}
