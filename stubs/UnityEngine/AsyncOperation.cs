// Stand-in for UnityEngine.AsyncOperation (Unity engine, not available here): a scene load the host finishes.

namespace UnityEngine
{
	public class AsyncOperation
	{
		public bool allowSceneActivation = true;

		public bool isDone { get; private set; }

		public float progress
		{
			get { return isDone ? 1f : 0.9f; }
		}

		internal void Finish()
		{
			isDone = true;
		}
	}
}
