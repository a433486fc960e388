/*
 * Animates the local y scale of the flamethrower's trigger collider. Enlarge grows it from 0 to 1
 * and Shrink takes it from a start height to 0, each over 0.58 seconds of smooth step. FixedUpdate
 * drives both through the shared ssh timer and isEnlarging flag, snaps the end value once ssh is
 * done, and after a shrink turns off the collider and this component. Each tick it also resizes
 * and shifts the collider by hero movement. Enlarge and Shrink are the only places here that
 * assign ssh.
 */
using UnityEngine;

public class FlamethrowerTrigger : MonoBehaviour
{
	public BoxCollider2D triggerCollider;
	public SmoothStepHelper ssh;
	public bool isEnlarging;
	public float scaleStart;
	public Hero hero;

    public void Enlarge ()
    {
    	ssh = SmoothStepHelper.CreateWithDuration(0.58f);
    	this.scaleStart = 0;
    	this.isEnlarging = true;
    	// Turns the component back on, because a finished shrink disables it and FixedUpdate would
    	// not run otherwise.
    	this.GetComponent<FlamethrowerTrigger>().enabled = true;

		Vector3 localScale = this.triggerCollider.transform.localScale;
		localScale.y = 0;
    	this.triggerCollider.transform.localScale = localScale;
		this.triggerCollider.enabled = true;
	}
    public void Shrink ()
    {
    	ssh = SmoothStepHelper.CreateWithDuration(0.58f);
    	// Shrink starts from the y scale of this component's own transform, read at the moment of
    	// the call.
    	this.scaleStart = this.transform.localScale.y;
    	this.isEnlarging = false;
    	this.GetComponent<FlamethrowerTrigger>().enabled = true;
	}
	
	void FixedUpdate () {
		if ( this.hero != null )
		{
			float scale = 0;
	    	if ( Time.time < this.ssh.endTime ) // freeze additional updates when we're finished with smooth step.  Kinda getting in between Unity and numeric systems here
	    	{
			    // Example for Enlarge: at 25% of the duration SmoothStep(0, 1, 0.25) gives
			    // 0.15625, and at 50% it gives 0.5.
			    if (this.isEnlarging)
			    	scale = Mathf.SmoothStep(0, 1, this.ssh.GetPercentage());
			    else
			    	scale = Mathf.SmoothStep(this.scaleStart, 0, this.ssh.GetPercentage());
				
				Vector3 localScale = this.triggerCollider.transform.localScale;
				localScale.y = scale;
		    	this.triggerCollider.transform.localScale = localScale;
			}
			
			if ( this.ssh.IsDone() )
			{
				// Snaps to the exact end value, because the last tick before endTime can stop
				// short of 1 or 0.
				if (this.isEnlarging)
				{
					Vector3 localScale = this.triggerCollider.transform.localScale;
					localScale.y = 1;
			    	this.triggerCollider.transform.localScale = localScale;
				}
				else
				{
					Vector3 localScale = this.triggerCollider.transform.localScale;
					localScale.y = 0;
			    	this.triggerCollider.transform.localScale = localScale;
					this.triggerCollider.enabled = false;
			    	this.GetComponent<FlamethrowerTrigger>().enabled = false;
				}
			}
			
			float heroSpeed = Mathf.Abs(this.hero.fakeVelocity.x) + Mathf.Abs(this.hero.fakeVelocity.y);
			// Speed is the sum of the absolute x and y values, so any nonzero component counts as
			// moving; a height of 1 then becomes 0.4.
			if ( heroSpeed > 0 ) // Make Flamethrower's fire nozzle smaller and move it forward if we're moving while attacking
	    	{
				Vector3 localScale = this.triggerCollider.transform.localScale;
				localScale.y *= 0.4f;
		    	this.triggerCollider.transform.localScale = localScale;
		    	
				Vector3 localPositionTemp = this.triggerCollider.transform.localPosition;
				localPositionTemp.x = 2.0f + 1.195f;
		    	this.triggerCollider.transform.localPosition = localPositionTemp;
			}
			else
			{
				Vector3 localPositionTemp = this.triggerCollider.transform.localPosition;
				localPositionTemp.x = 4.80166f + 0.371256f;
		    	this.triggerCollider.transform.localPosition = localPositionTemp;
			}
		}
	}
}
