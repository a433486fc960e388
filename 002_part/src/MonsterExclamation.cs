/*
 * Pops an exclamation sprite in and out: Awake shrinks it to zero scale and starts a 0.1 s zoom,
 * and Update grows it back to its original scale. After a 0.5 s pause, FadeOut runs a 0.15 s alpha
 * fade, and then the object is destroyed.
 */
using UnityEngine;

public class MonsterExclamation : MonoBehaviour 
{
	//This script should manage the state of the exclamation point
	public MonsterExclamationState state;
	public SmoothStepHelper zoomSSH;
	public SmoothStepHelper fadeSSH;
	public Vector3 origLocalScale;
	public Monster monster;
	public SpriteRenderer thisSpriteRenderer;
	
	public void Awake()
	{
		this.state = MonsterExclamationState.Zooming;
		origLocalScale = this.transform.localScale;
		this.transform.localScale = Vector3.zero;
		zoomSSH = SmoothStepHelper.CreateWithDuration(0.1f);
	}
	
	
	public void Update () 
	{
			
		switch(state)
		{
			case MonsterExclamationState.Zooming:
				this.transform.localScale = Vector3.Slerp(Vector3.zero, origLocalScale, zoomSSH.GetPercentage());
				if(Time.time >= zoomSSH.endTime)
				{
					Invoke("FadeOut", 0.5f);
					// Disabling stops Update during the pause, but the pending Invoke still fires,
					// and FadeOut re-enables it.
					this.enabled = false;
				}
				break;
			case MonsterExclamationState.Fading:
				Color myColor = thisSpriteRenderer.color;
				myColor.a = Mathf.SmoothStep(1.0f, 0.0f, fadeSSH.GetPercentage());
				thisSpriteRenderer.color = myColor;
				if(Time.time >= fadeSSH.endTime)
				{
					Destroy(this.gameObject);
				}
				break;
		}

	
	}
	
	public void FadeOut()
	{
		this.state = MonsterExclamationState.Fading;
		fadeSSH = SmoothStepHelper.CreateWithDuration(0.15f);
		this.enabled = true;
		//this should activate the fading state of this update function
	}
}
