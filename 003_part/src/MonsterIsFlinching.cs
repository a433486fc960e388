/*
 * Shakes the object within 0.05 of where it started for 0.05 seconds, then puts it back and
 * removes this component. Each frame overwrites the position, so any other movement in that span
 * is lost.
 */
using System;
using UnityEngine;

public class MonsterIsFlinching : MonoBehaviour
{
	public Vector3 originalPosition;
	public float endTime;

	public MonsterIsFlinching(){}
	public void Start()
	{
		originalPosition = base.transform.position;
		endTime = Time.time + 0.05f;
	}
	
	public void Update()
	{
		if(Time.time >= endTime)
		{
			base.transform.position = originalPosition;
			UnityEngine.Object.Destroy(GetComponent<MonsterIsFlinching>());
		}
		else
		{
			base.transform.position = originalPosition + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), UnityEngine.Random.Range(-0.05f, 0.05f), 0f);
		}
	}
}
