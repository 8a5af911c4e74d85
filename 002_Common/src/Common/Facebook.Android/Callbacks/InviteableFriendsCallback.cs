/*
 * Turns a plain request callback into a task of a wrapped friend list. An error faults Result;
 * otherwise the raw response JSON is deserialized into the wrapper.
 */
using System.Threading.Tasks;

using Facebook.Common.DTO;

using Newtonsoft.Json;
using Xamarin.Facebook;
using static Xamarin.Facebook.Request;

namespace Facebook.Android.Callbacks
{
	public class InviteableFriendsCallback : Java.Lang.Object, ICallback, IFacebookCallback<DataWrapperDto<System.Collections.Generic.List<FriendDto>>>
	{
		private readonly TaskCompletionSource<DataWrapperDto<System.Collections.Generic.List<FriendDto>>> _taskCompletionSource =
			new TaskCompletionSource<DataWrapperDto<System.Collections.Generic.List<FriendDto>>>();

		public Task<DataWrapperDto<System.Collections.Generic.List<FriendDto>>> Result { get { return _taskCompletionSource.Task; } }

		public void OnCompleted(Response response)
		{
			var exception = response.GetExceptionFromResponse();

			if (exception != null)
			{
				_taskCompletionSource.SetException(exception);
				return;
			}

			// If the JSON body is the literal null, Json.NET returns null and the task completes
			// with a null result.
			DataWrapperDto<System.Collections.Generic.List<FriendDto>> result =
                (DataWrapperDto<System.Collections.Generic.List<FriendDto>>)JsonConvert.DeserializeObject(response.RawResponse, typeof(DataWrapperDto<System.Collections.Generic.List<FriendDto>>));
			_taskCompletionSource.SetResult(result);
		}
	}
}
