// Stand-in for FullSerializer.fsData (JSON serializer plug-in, not available here).
using System.Text.Json.Nodes;

namespace FullSerializer
{
	public sealed class fsData
	{
		internal readonly JsonNode Node;

		internal fsData(JsonNode node)
		{
			Node = node;
		}
	}
}
