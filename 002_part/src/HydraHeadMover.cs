/*
 * Moves a hydra head along one axis (xAxis picks x or y) in smoothed swings around its headSpot.
 * Each swing runs from the head's current coordinate to headSpot's coordinate plus a random offset
 * whose sign alternates, and a new swing starts when the old one ends.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class HydraHeadMover : MonoBehaviour
{
	public bool xAxis;
	public bool increasing;
	public float amount;
	public SmoothStepHelper ssh;
	public HydraHead head;
	public float startValue;
	public float endValue;
	public float xDuration;
	public float yDuration;
	public Vector3 lastPosition;

	public void Awake()
	{
		xDuration = Random.Range(1.25f, 1.75f);
		yDuration = Random.Range(1f, 1.5f);
		increasing = (Random.Range(0, 2) == 0);

		SetNewValues();
		// A second SetNewValues after 0 to 1 s shifts this mover's timing away from the others.
		Invoke("SetNewValues", Random.Range(0f, 1f));
	}

	public void Update()
	{
		if (xAxis)
		{
			Vector3 pos = head.transform.position;
			pos.x = Mathf.SmoothStep(startValue, endValue, ssh.GetPercentage());
			head.transform.position = pos;
		}
		else
		{
			Vector3 pos = head.transform.position;
			pos.y = Mathf.SmoothStep(startValue, endValue, ssh.GetPercentage());
			head.transform.position = pos;
		}

		if (Time.time >= ssh.endTime)
		{
			SetNewValues();
		}
	}

	public void SetNewValues()
	{
		// The direction flips on every swing. For example, on the x axis with headSpot.x at 3, an
		// amount of 0.6 and increasing false give an endValue of 2.4, reached over xDuration
		// seconds.
		increasing = !increasing;
		amount = (xAxis ? Random.Range(0.1f, 1.0f) : Random.Range(0.1f, 0.5f));

		if (!increasing)
		{
			amount *= -1f;
		}

		ssh = SmoothStepHelper.CreateWithDuration(xAxis ? xDuration : yDuration);

		if (xAxis)
		{
			startValue = head.transform.position.x;
			endValue = head.headSpot.transform.position.x;
		}
		else
		{
			startValue = head.transform.position.y;
			endValue = head.headSpot.transform.position.y;
		}

		endValue += amount;
	}
}
