using UnityEngine;
#if UNITY_IOS
using SA.IOSNative.DevelopmentKit;
#endif


public class IosNativeHelper : MonoBehaviour
{
#if UNITY_IOS
	void Awake ()
	{
		Debug.Log ("Loading Indis Services...", this);
		ISN_Logger.SetLogLevel (ISN_LogLevel.Editor_Only);
	}
#endif
}
