/*
 * Survives scene loads and records the screen size at Awake in static fields, next to a flag that
 * SetMobileScreenHasBeenHalvedToTrue sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenSizeInfo : MonoBehaviour
{
	public static int mobileScreenMaxWidth = 0;
	public static int mobileScreenMaxHeight = 0;
	public static bool mobileScreenHasBeenHalved = false;
	
    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
        mobileScreenMaxWidth = Screen.width;
        mobileScreenMaxHeight = Screen.height;
    }
	
	public void SetMobileScreenHasBeenHalvedToTrue()
	{
		mobileScreenHasBeenHalved = true;
	}
}
