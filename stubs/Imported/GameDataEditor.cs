// Stand-in for the GameDataEditor namespace (imported by the game's scripts, nothing from it used).
namespace GameDataEditor
{
	internal class GameDataEditorPlaceholder
	{
	}
}
