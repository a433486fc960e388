// Stand-in for UnityEngine.Sprite, Material, Texture and Font assets (Unity engine, not available here).
namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Font : Object
	{
	}
}
