/*
 * Measures key presses per second. P starts a 5-second window, and each frame with any new key
 * press adds one. At the end, the count divided by 5 is logged; e.g. 40 presses gives 8.
 */
using UnityEngine;

public class InputTester : MonoBehaviour
{
	public bool running;
	public float startTime;
	public float endTime;
	public int keyPresses;

	public InputTester(){}
	private void Start()
	{
	}
	
	private void Update()
	{
		if(!running)
		{
			if(Input.GetKeyDown(KeyCode.P))
			{
				Debug.Log("START");

				startTime = Time.time;
				endTime = startTime + 5f;
				keyPresses = 0;
				running = true;
			}
		}
		else
		{
			if(Input.anyKeyDown)
			{
				keyPresses++;
			}

			if(Time.time >= endTime)
			{
				running = false;
				Debug.Log("Finished! Average key presses per second: " + (float)keyPresses / 5f);
			}
		}
	}
}
