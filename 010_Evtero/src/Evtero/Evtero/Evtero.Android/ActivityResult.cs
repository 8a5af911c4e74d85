using Android.App;
using Android.Content;

namespace Evtero.Android
{
	/// <summary>
	/// The answer of the last activity started for a result.
	/// </summary>
	public struct ActivityResult
	{
		public int RequestCode { get; set; }

		public Result ResultCode { get; set; }

		public Intent Data { get; set; }
	}
}
