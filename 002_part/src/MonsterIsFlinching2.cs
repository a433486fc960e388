/*
 * Drives a short neck flinch. Flinch snaps the neck to 16.4 degrees and turns Update off.
 * StopFlinching, 0.2 s later, turns Update back on, and Update eases the angle back to zero over
 * 0.2 s and then disables itself.
 */
using UnityEngine;

public class MonsterIsFlinching2 : MonoBehaviour 
{
	public Monster monster;
	public GameObject neck;
	public bool isFlinching;
	public float healthyStartTime; //Time.time
	public float healthyEndTime;
	public Feeler feeler;
	
	
	
	public void Awake()
	{
		feeler = this.GetComponent<Feeler>();
	}
	
	public void Flinch()
	{
		monster.isFlinching = true;
		this.GetComponent<MonsterIsFlinching2>().enabled = false;
		Vector3 newAngle = neck.transform.localEulerAngles;
		newAngle.z = 16.4f;
		neck.transform.localEulerAngles = newAngle;
		// Cancels a pending StopFlinching, so a repeated hit restarts the 0.2 s hold instead of
		// ending it early.
		CancelInvoke();
		Invoke("StopFlinching", 0.2f);
		
		if(feeler != null) //all other monsters except feeler don't have this code
		{
			if(feeler.state == FeelerState.RetractingTongue || feeler.state == FeelerState.ExtendingTongue)
			{
				feeler.MakeTongueLookAtPosition(monster.hero.bellyButtonPoint.transform.position);
			}
		}
		
		
	}
	
	public void StopFlinching()
	{
		monster.isFlinching = false;
		healthyStartTime = Time.time;
		healthyEndTime = healthyStartTime + 0.2f;
		this.GetComponent<MonsterIsFlinching2>().enabled = true;
	}
	
	public void Update()
	{
		float percentage = (Time.time - healthyStartTime)/0.2f;
		// The tongue's world rotation is saved before the neck turns, so a retracting tongue can
		// be put back and does not swing with the neck.
		Quaternion tongueRotationBeforeChanging = Quaternion.identity;
		if(feeler != null)
		{
			tongueRotationBeforeChanging = feeler.tongue.transform.rotation;
		}
		Vector3 newAngle = neck.transform.localEulerAngles;
		// SmoothStep clamps percentage, so values past 1 stay at 0 degrees.
		newAngle.z = Mathf.SmoothStep(16.4f, 0.0f, percentage);
		neck.transform.localEulerAngles = newAngle;
		if(feeler != null && feeler.state == FeelerState.RetractingTongue)
		{
			feeler.tongue.transform.rotation = tongueRotationBeforeChanging;
		}
		
		
		if(Time.time >= healthyEndTime)
		{
			Vector3 finalLocalAngle = neck.transform.localEulerAngles;
			finalLocalAngle.z = 0.0f;
			neck.transform.localEulerAngles = finalLocalAngle;
			this.GetComponent<MonsterIsFlinching2>().enabled = false;
		}
	}

}
