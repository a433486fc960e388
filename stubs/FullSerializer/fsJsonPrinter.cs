// Stand-in for FullSerializer.fsJsonPrinter (JSON serializer plug-in, not available here).
namespace FullSerializer
{
	public static class fsJsonPrinter
	{
		// Compact JSON, no whitespace.
		public static string CompressedJson(fsData data)
		{
			return data.Node == null ? "null" : data.Node.ToJsonString();
		}
	}
}
