// Stand-in for the UnityStandardAssets.ImageEffects namespace (imported by the game's scripts, nothing from it used).
namespace UnityStandardAssets.ImageEffects
{
	internal class UnityStandardAssetsImageEffectsPlaceholder
	{
	}
}
