/*
 * Value type holding an activity's request code, result code and returned intent.
 */
using Android.App;
using Android.Content;

namespace Evtero.Android
{
	public struct ActivityResult
	{
		public int RequestCode { get; set; }

		public Result ResultCode { get; set; }

		public Intent Data { get; set; }
	}
}
