/*
 * Shakes the camera for a quarter second. BeginShaking restarts the timer and enables the
 * component. LateUpdate then nudges the camera container by a random offset whose range eases from
 * 0.05 to 0, and disables itself when done.
 */
using UnityEngine;

public class ScreenIsShaking : MonoBehaviour
{
    public CameraContainer cameraContainer;
    public Timer timer = new Timer();

    public void Start()
	{
        if(cameraContainer == null)
            cameraContainer = GameObject.FindGameObjectWithTag("CameraContainer" ).GetComponent<CameraContainer>();
	}

    public void BeginShaking()
    {
        timer.SetNewDuration(0.25f);
        enabled = true;
    }
    
    public void LateUpdate()
    {
        // Skipped while timeScale is 0, so a paused game neither shakes nor checks the timer.
        if(Time.timeScale > 0f)
        {
            float intensity = Mathf.SmoothStep(0.05f, 0f, timer.PercentageDone);
            cameraContainer.transform.position += new Vector3( Random.Range(-intensity, intensity), Random.Range(-intensity, intensity) );
            if(timer.IsDone == true)
                enabled = false;
        }
    }
}
