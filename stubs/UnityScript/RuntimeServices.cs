// Stand-in for Boo.Lang.Runtime.RuntimeServices (Boo runtime library, not available here).
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// A boxed number of any numeric type becomes an int.
		public static int UnboxInt32(object value)
		{
			return ((IConvertible)value).ToInt32(null);
		}
	}
}
