// Stand-in for UnityEngine.Touch and TouchPhase (Unity engine, not available here).

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}
}
