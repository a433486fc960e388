// Stand-in for FullSerializer.fsResult (JSON serializer plug-in, not available here).
using System;

namespace FullSerializer
{
	public struct fsResult
	{
		public static readonly fsResult Success = new fsResult();
		string error;

		public static fsResult Fail(string message)
		{
			return new fsResult { error = message };
		}

		public fsResult AssertSuccessWithoutWarnings()
		{
			if (error != null)
				throw new Exception(error);
			return this;
		}
	}
}
