// Stand-in for the engine namespaces the game imports but takes nothing from (Unity engine, not available here).
namespace UnityEngine.SceneManagement
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Networking
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	internal static class NamespaceMarker
	{
	}
}
