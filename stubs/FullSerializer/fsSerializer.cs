// Stand-in for FullSerializer.fsSerializer (JSON serializer plug-in, not available here); System.Text.Json does the work.
using System;
using System.Text.Json;

namespace FullSerializer
{
	public class fsSerializer
	{
		internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

		public fsResult TrySerialize(Type storageType, object instance, out fsData data)
		{
			try
			{
				// Unlike FullSerializer, this writes no "$type" entry when the instance's runtime
				// type differs from storageType.
				data = new fsData(JsonSerializer.SerializeToNode(instance, storageType, Options));
				return fsResult.Success;
			}
			catch (Exception e)
			{
				data = null;
				return fsResult.Fail(e.Message);
			}
		}

		public fsResult TryDeserialize(fsData data, Type storageType, ref object result)
		{
			try
			{
				result = data.Node == null ? null : data.Node.Deserialize(storageType, Options);
				return fsResult.Success;
			}
			catch (Exception e)
			{
				return fsResult.Fail(e.Message);
			}
		}
	}
}
