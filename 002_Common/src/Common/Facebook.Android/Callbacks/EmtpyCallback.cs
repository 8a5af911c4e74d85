/*
 * Turns a Facebook request callback that carries no payload into an awaitable task. OnCompleted
 * either faults Result with the mapped error or completes it with Unit.Nothing.
 */
using System;
using System.Threading.Tasks;

using Facebook.Common;
using Xamarin.Facebook;
using static Xamarin.Facebook.Request;

namespace Facebook.Android.Callbacks
{
	public class EmtpyCallback : Java.Lang.Object, ICallback, IFacebookCallback<Unit>
	{
		/// <summary>
		/// Passed to the error mapping so that a permission error can name the permissions that
		/// were requested.
		/// </summary>
		private readonly string[] _permissions;
		private readonly TaskCompletionSource<Unit> _taskCompletionSource = new TaskCompletionSource<Unit>();

		public EmtpyCallback(params string[] permissions)
		{
			_permissions = permissions;
		}

		public void OnCompleted(Response response)
		{
			var exception = response.GetExceptionFromResponse(_permissions);
			if (exception != null)
			{
				_taskCompletionSource.SetException(exception);
				return;
			}

			_taskCompletionSource.SetResult(Unit.Nothing);
		}

		public Task<Unit> Result { get { return _taskCompletionSource.Task; } }
	}
}
