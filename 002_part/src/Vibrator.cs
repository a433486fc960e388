/*
 * Queues timed vibrations for one hero and sends the sum of the active ones to the device each
 * frame. Start disables the component until AddVibration enables it for the first vibration.
 */
using UnityEngine;
using System.Collections.Generic;

public class Vibrator : MonoBehaviour
{
	public Hero hero;
	
	public float minIntensity;
	
	public List<Vector2> vibrations = new List<Vector2>();
	
 	public void AddVibration(float intensity, float duration)
	{
		// The hero's position in the heroes list selects its own vibration preference key.
		int index = hero.ui.gameInfo.heroes.IndexOf(hero);
		
		if(hero.inputDevice != null || ThisPlatform.IsWiiU)
		{
			if(PlayerPrefs.GetInt("Hero" + index + "_AllowVibration") == 1)
			{
				// x holds the intensity, raised to at least minIntensity, and y holds the absolute
				// expiry time.
				vibrations.Add(new Vector2(Mathf.Max(minIntensity,intensity),Time.time + duration));
				enabled = true;
			}
		}
	}
	
	void Start()
	{
		enabled = false;
	}
	
	public void Update ()
	{
		if(hero.inputDevice != null || ThisPlatform.IsWiiU)
		{
			// While time is paused, the device is set to zero and the list is left untouched.
			if(Time.timeScale <= 0)
			{
				hero.inputDevice.Vibrate(0);
			}
			else
			{
				float intensity = 0;
				
				int removeIndex = -10;
				int k = 0;
				for(int i = 0; i < vibrations.Count; i++)
				{
					// Expired entries add nothing. Only the last expired entry found is removed in
					// each frame: if both entries have expired by time 5, index 1 goes now and
					// index 0 goes next frame.
					if(vibrations[i].y <= Time.time)
					{
						removeIndex = k;
					}
					else
					{
						intensity += vibrations[i].x;
					}
					k++;
				}
				if(removeIndex >= 0)
				{
					vibrations.RemoveAt(removeIndex);
				}
				
				hero.inputDevice.Vibrate(intensity);
			}
		}
	}
	
	public void OnApplicationQuit()
	{
		if(hero.inputDevice != null)
		{
			hero.inputDevice.Vibrate(0);
		}
	}
}
