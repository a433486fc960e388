// Stand-in for Steamworks.CallResult<T> (platform service wrapper, not available here).
namespace Steamworks
{
	public class CallResult<T> where T : struct
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);

		APIDispatchDelegate func;

		public CallResult(APIDispatchDelegate func = null)
		{
			this.func = func;
		}

		public static CallResult<T> Create(APIDispatchDelegate func = null)
		{
			return new CallResult<T>(func);
		}

		// Every call handle here is invalid, so the handler hears at once that the call failed.
		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
		{
			if (func != null)
				this.func = func;
			if (this.func != null)
				this.func(default(T), true);
		}
	}
}
