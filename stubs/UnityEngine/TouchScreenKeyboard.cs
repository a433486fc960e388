// Stand-in for UnityEngine.TouchScreenKeyboard (Unity engine, not available here).
namespace UnityEngine
{
	// There is no on-screen keyboard here; the game only holds a reference to one.
	public class TouchScreenKeyboard
	{
	}
}
