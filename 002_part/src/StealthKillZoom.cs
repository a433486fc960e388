using UnityEngine;

/// <summary>
/// Eases the cameras in while a stealthed hero has monsters close by, and back out to the camera
/// container's target size. Only the cameras' sizes are set, so the container's targetSize is kept
/// for the way back.
/// </summary>
public class StealthKillZoom : MonoBehaviour
{
	public CameraContainer cameraContainer;
	public float zoomedInSize = 4f;
	public float zoomDuration = 0.5f;
	public bool zoomingIn;
	public bool isZooming;
	public float fromSize;
	public float toSize;
	public SmoothStepHelper ssh;

	public void Zoom(bool zoomIn)
	{
		zoomingIn = zoomIn;
		fromSize = cameraContainer.cameras[0].orthographicSize;
		toSize = zoomIn ? zoomedInSize : cameraContainer.targetSize;
		ssh = SmoothStepHelper.CreateWithDuration(zoomDuration);
		isZooming = true;
	}

	public void Update()
	{
		if (!isZooming)
		{
			return;
		}
		float size = Mathf.SmoothStep(fromSize, toSize, ssh.GetPercentage());
		foreach (Camera camera in cameraContainer.cameras)
		{
			if (camera != null)
			{
				camera.orthographicSize = size;
			}
		}
		if (ssh.IsDone())
		{
			isZooming = false;
		}
	}
}
