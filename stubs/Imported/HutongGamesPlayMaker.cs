// Stand-in for the HutongGames.PlayMaker namespace (imported by the game's scripts, nothing from it used).
namespace HutongGames.PlayMaker
{
	internal class HutongGamesPlayMakerPlaceholder
	{
	}
}
