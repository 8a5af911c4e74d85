/*
 * Turns the Graph user request callback into an awaitable task: OnCompleted settles Result once,
 * with the response's exception if there is one, otherwise with the user.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Facebook;
using Xamarin.Facebook.Model;
using Request = Xamarin.Facebook.Request;

namespace Facebook.Android.Callbacks
{
    public class UserCallback : Java.Lang.Object, Request.IGraphUserCallback, IFacebookCallback<IGraphUser>
    {
        private TaskCompletionSource<IGraphUser> _taskCompletionSource = new TaskCompletionSource<IGraphUser>();

        public Task<IGraphUser> Result
        {
            get { return _taskCompletionSource.Task; }
        }

        public void OnCompleted(IGraphUser user, Response response)
        {
            var error = response.GetExceptionFromResponse();
            // A TaskCompletionSource completes only once, so a second OnCompleted on the same
            // instance would throw; use one instance per request.
            if (error != null)
            {
                _taskCompletionSource.SetException(error);
            }
            else
            {
                _taskCompletionSource.SetResult(user);
            }
        }
    }
}
