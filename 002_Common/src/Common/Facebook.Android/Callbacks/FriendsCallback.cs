/*
 * Adapts a graph user-list request callback into a task of a wrapped friend list, and faults the
 * task when the response carries an error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Facebook.Common.DTO;
using Facebook.Common.Exceptions;

using Newtonsoft.Json;
using Org.Json;

using Xamarin.Facebook;
using Xamarin.Facebook.Model;
using static Xamarin.Facebook.Request;

namespace Facebook.Android.Callbacks
{
	public class FriendsCallback : Java.Lang.Object, IGraphUserListCallback, IFacebookCallback<DataWrapperDto<System.Collections.Generic.List<FriendDto>>>
	{
		private readonly TaskCompletionSource<DataWrapperDto<System.Collections.Generic.List<FriendDto>>> _taskCompletionSource =
			new TaskCompletionSource<DataWrapperDto<System.Collections.Generic.List<FriendDto>>>();

		/// <summary>
		/// Must run at most once per instance, because a second SetResult or SetException on the
		/// same source throws InvalidOperationException.
		/// </summary>
		public void OnCompleted(IList<IGraphUser> friends, Response response)
		{
			var exception = response.GetExceptionFromResponse();

			if (exception != null)
			{
				_taskCompletionSource.SetException(exception);
				return;
			}

			// The result is built from the raw response text with Json.NET, so its shape follows
			// the DTO's JSON mapping. The cast is needed because this overload returns object.
			DataWrapperDto<System.Collections.Generic.List<FriendDto>> result =
                (DataWrapperDto<System.Collections.Generic.List<FriendDto>>)JsonConvert.DeserializeObject(response.RawResponse, typeof(DataWrapperDto<System.Collections.Generic.List<FriendDto>>));
			_taskCompletionSource.SetResult(result);
		}

		public Task<DataWrapperDto<System.Collections.Generic.List<FriendDto>>> Result { get { return _taskCompletionSource.Task; } }
	}
}
