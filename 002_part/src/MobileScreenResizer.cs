using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class MobileScreenResizer : MonoBehaviour 
{
	private void Awake()
	{
		// Record the native size before any SetResolution call below changes Screen.width and
		// Screen.height.
		PlayerPrefs.SetInt ("MobileScreenMaxWidth", Screen.width);
		PlayerPrefs.SetInt ("MobileScreenMaxHeight", Screen.height);
		int totalPixels = Screen.width * Screen.height;

		if (GameObject.FindWithTag ("IS_AMAZON_FIRE_TV")) 
		{
			float multiplier = 10f/18f;
			// 1920 * 10/18 truncates to 1066.
			Screen.SetResolution ((int)(1920 * multiplier), 600, true, 0);
		}
		else if (PlayerPrefs.HasKey ("Mobile_ChosenScreenWidth") && PlayerPrefs.HasKey ("Mobile_ChosenScreenHeight")) 
		{
			Screen.SetResolution (PlayerPrefs.GetInt ("Mobile_ChosenScreenWidth"), PlayerPrefs.GetInt ("Mobile_ChosenScreenHeight"), true, 0);
		}
		else if (totalPixels > 2074000) //1920x1080
		{
			Screen.SetResolution ((int)((float)Screen.width * 0.5f), 
				(int)((float)Screen.height * 0.5f), true, 0);

			PlayerPrefs.SetInt ("MobileScreenHasBeenHalved", 1);

			// This needs an object tagged ScreenSizeInfo in the scene.
			GameObject.FindWithTag ("ScreenSizeInfo").SendMessage ("SetMobileScreenHasBeenHalvedToTrue");
		}
		else //as long as we don't exceed 2,074,000, we should be at a good screen rate. Collect scaled-down sizes that keep the height at or above the minimum
		{
			List<Vector2> allPossibleScreenSizes = new List<Vector2> ();
			allPossibleScreenSizes.Add(new Vector2(1f * (float)Screen.width, 1f * (float)Screen.height));

			for (int i = 9; i >= 1; i--) //vertical
			{
				float sizeMultiplier = (0.1f) * i;

				//if the size is less than the minimum height, break
				if (Screen.height * sizeMultiplier < 500)
					break;

				allPossibleScreenSizes.Add (new Vector2 (Screen.width * sizeMultiplier, Screen.height * sizeMultiplier));
			}

			if (allPossibleScreenSizes.Count >= 2) 
			{
				Debug.Log ("Setting resolution to " + allPossibleScreenSizes [allPossibleScreenSizes.Count - 2]);
				//set the screen to the second to last element in the list
				Vector2 sizeToSetTo = allPossibleScreenSizes [allPossibleScreenSizes.Count - 2];
				// The list holds full size, then 0.9, 0.8 and so on down to the last scale whose
				// height stays at least 500. This picks the entry one step above the smallest. For
				// 1920x1080 the list runs down to 0.5, so 0.6 gives 1152x648. If only full size
				// fits, the resolution is left unchanged.
				Screen.SetResolution (Mathf.RoundToInt (sizeToSetTo.x), Mathf.RoundToInt (allPossibleScreenSizes [allPossibleScreenSizes.Count - 2].y), true, 0);

			}
		}
		// This persists the keys written above, including the halved flag.
		PlayerPrefsManager.SavePlayerPrefs ();

		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}
}
