// Stand-in for UnityEngine.Behaviour (Unity engine, not available here).

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if ((object)owner != null && !destroyed) EngineHost.Sync(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return isEnabled && owner.activeInHierarchy; }
		}
	}
}
