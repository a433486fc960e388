// Stand-in for UnityEngine.WWW (Unity engine, not available here).
namespace UnityEngine
{
	// There is no network here: every request is finished at once and failed.
	public class WWW
	{
		public bool isDone { get { return true; } }
		public string error { get { return "No network available"; } }
		public string text { get { return ""; } }

		public WWW(string url)
		{
		}
	}
}
