/*
 * Holds the scene references one elevator needs: which end it is at, its spark effects, three
 * sounds and the two doors.
 */
using Prime31;
using UnityEngine;

public class Elevator : MonoBehaviour
{
	public ElevatorButtonPanel buttonPanel;

	public bool isUp;

	public ParticleSystem sparksTop;

	public ParticleSystem sparksBottom;

	public AudioSource movingSound;

	public AudioSource startSound;

	public AudioSource endSound;

	public ElevatorDoor topDoor;

	public ElevatorDoor bottomDoor;
}
