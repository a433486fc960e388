// Stand-in for UnityEngine.Camera (Unity engine, not available here).
using System.Collections.Generic;

namespace UnityEngine
{
	// Every camera is orthographic, looks along +z without rotation and fills the screen.
	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();

		public float orthographicSize { get; set; } = 5f;
		public Color backgroundColor { get; set; }

		public Camera()
		{
			cameras.Add(this);
		}

		// The first enabled, active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera camera in allCameras)
					if (camera.gameObject.CompareTag("MainCamera"))
						return camera;
				return null;
			}
		}

		// Every enabled camera on an active object.
		public static Camera[] allCameras
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				return cameras.FindAll(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
			}
		}

		float pixelsPerUnit
		{
			get { return Screen.height / (2f * orthographicSize); }
		}

		float halfWidth
		{
			get { return Screen.width / 2f / pixelsPerUnit; }
		}

		// Screen z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) * pixelsPerUnit + Screen.width / 2f, (position.y - eye.y) * pixelsPerUnit + Screen.height / 2f, position.z - eye.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - Screen.width / 2f) / pixelsPerUnit, eye.y + (position.y - Screen.height / 2f) / pixelsPerUnit, eye.z + position.z);
		}

		internal static bool AnyViewTouches(Bounds bounds)
		{
			foreach (Camera camera in cameras)
			{
				if (camera.destroyed || !camera.enabled || !camera.gameObject.activeInHierarchy) continue;
				Vector3 eye = camera.transform.position;
				if (bounds.min.x <= eye.x + camera.halfWidth && bounds.max.x >= eye.x - camera.halfWidth && bounds.min.y <= eye.y + camera.orthographicSize && bounds.max.y >= eye.y - camera.orthographicSize)
					return true;
			}
			return false;
		}
	}
}
