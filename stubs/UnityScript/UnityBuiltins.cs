// Stand-in for UnityScript.Lang.UnityBuiltins (UnityScript runtime library, not available here).
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(int value)
		{
			return value;
		}

		public static int parseInt(string value)
		{
			return int.Parse(value);
		}
	}
}
