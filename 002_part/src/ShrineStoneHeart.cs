/*
 * Heart stone that pulses by cycling Waiting, Expanding and Shrinking, each phase starting a fresh
 * smooth-step timer from waitDuration or pulseDuration. The state machine advances only while the
 * sprite is visible, and the beat sound plays at the start of each expansion.
 */
using UnityEngine;

public class ShrineStoneHeart : ShrineStone 
{
	[Header("Heart Stone State")]
	public HeartStoneState heartStoneState;
	public SmoothStepHelper sshHeartStone;
	
	[Header("Heart Stone Vars")]
	public Vector3 smallScale;
	public Vector3 normalScale;
	public float waitDuration;
	public float pulseDuration;
	
	[Header("Sound")]
	public AudioSource beatSound;

	void Start () 
	{
		SetStateToWaiting();
	}

	void Update () 
	{	
		// While offscreen no state is advanced and the scale is not updated.
		if( spriteRenderer.isVisible )
		{
			switch( heartStoneState )
			{
			case HeartStoneState.Waiting:
				if( sshHeartStone.IsDone() )
				{
					SetStateToExpanding();
				}
				break;
				
			case HeartStoneState.Expanding:
				transform.localScale = Vector3.Lerp( smallScale, normalScale, Mathf.SmoothStep(0.0f, 1, sshHeartStone.GetPercentage()) );
				if( sshHeartStone.IsDone() )
				{
					SetStateToShrinking();
				}
				break;
				
			case HeartStoneState.Shrinking:
				transform.localScale = Vector3.Lerp( normalScale, smallScale, Mathf.SmoothStep(0.0f, 1, sshHeartStone.GetPercentage()) );
				if( sshHeartStone.IsDone() )
				{
					SetStateToWaiting();
				}
				break;
			}
		}
	}
	
	void SetStateToWaiting ()
	{
		heartStoneState = HeartStoneState.Waiting;
		sshHeartStone = SmoothStepHelper.CreateWithDuration(waitDuration);
		// Snapping to smallScale ensures each expansion starts from the small size.
		transform.localScale = smallScale;
	}
	
	void SetStateToExpanding ()
	{
		heartStoneState = HeartStoneState.Expanding;
		sshHeartStone = SmoothStepHelper.CreateWithDuration(pulseDuration);
		// Visibility is checked again so no beat plays for a stone that is offscreen.
		if( spriteRenderer.isVisible )
		{
            VolumeManager.Global.PlaySoundEffect(beatSound);
		}
	}
	
	void SetStateToShrinking ()
	{
		heartStoneState = HeartStoneState.Shrinking;
		sshHeartStone = SmoothStepHelper.CreateWithDuration(pulseDuration);
	}
}
