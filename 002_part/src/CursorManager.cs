using UnityEngine;

public class CursorManager : MonoBehaviour {

    public Timer timer = new Timer();

    private void Awake()
    {
        // Starts disabled; only the static method is used.
        enabled = false;
    }

    public static void LockCursorToWindow( bool lockCursor ) {
		// Confines the cursor only when both the caller asks and the player's setting allows it.
		if( lockCursor && SettingsManager.Global.savedSettings.lockCursorToWindow ) {

            Cursor.lockState = CursorLockMode.Confined;
		} else {

            Cursor.lockState = CursorLockMode.None;
		}

        if( SettingsManager.Global.savedSettings.lockCursorToWindow ) {
            // Toggling visibility on then off is a known way to get the cursor to render
            // correctly.
            Cursor.visible = true;//Fix for cursor not being rendered weirdness, other posts also suggest toggling mouse visibility
            Cursor.visible = false;
		} else {
            Cursor.visible = true;
        }
    }
}
