// Stand-in for FullSerializer.fsJsonParser (JSON serializer plug-in, not available here).
using System.Text.Json.Nodes;

namespace FullSerializer
{
	public static class fsJsonParser
	{
		public static fsData Parse(string input)
		{
			return new fsData(JsonNode.Parse(input));
		}
	}
}
