// Stand-in for UnityEngine.Canvas and CanvasGroup (Unity engine, not available here).
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}
}
