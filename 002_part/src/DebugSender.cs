using UnityEngine;

#if PLATFORM_IOS
using UnityEngine.iOS;
#endif


public class DebugSender : MonoBehaviour {

    [Header("Debug Sender")]
    public Canvas canvas;
    public UnityEngine.UI.Text canvasMessage;
    public VersionChecker versionChecker;

    private void Awake () {
        Destroy (gameObject);
    }
}
