// Stand-in for UnityEngine.LayerMask (Unity engine, not available here).
namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers plus the one the game names; its literal masks use layer 8 for monsters (1 << 8 = 256).
		static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Monster" };

		public int value;

		public static implicit operator LayerMask(int value)
		{
			LayerMask mask;
			mask.value = value;
			return mask;
		}

		// -1 for a name that is not a layer.
		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(layerNames, layerName);
		}
	}
}
