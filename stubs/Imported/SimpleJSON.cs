// Stand-in for the SimpleJSON namespace (imported by the game's scripts, nothing from it used).
namespace SimpleJSON
{
	internal class SimpleJSONPlaceholder
	{
	}
}
