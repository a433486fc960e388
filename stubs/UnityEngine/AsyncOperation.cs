// Stand-in for UnityEngine.AsyncOperation (Unity engine, not available here): a scene load the host finishes.

namespace UnityEngine
{
	public class AsyncOperation
	{
		public bool allowSceneActivation = true;
	}
}
