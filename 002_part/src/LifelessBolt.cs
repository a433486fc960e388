/*
 * Finds the Hero-tagged object once in Start and moves toward it at 2 units per second.
 */
using UnityEngine;

public class LifelessBolt : MonoBehaviour
{
	
	public GameObject hero;
	
	public void Start()
	{
		hero = GameObject.FindGameObjectWithTag("Hero");
	}
	
	public void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, hero.transform.position, Time.deltaTime * 2f);
	}
	
}
