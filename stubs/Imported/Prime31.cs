// Stand-in for the Prime31 namespace (imported by the game's scripts, nothing from it used).
namespace Prime31
{
	internal class Prime31Placeholder
	{
	}
}
