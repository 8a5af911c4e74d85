/*
 * Collects the granted permission names from a permissions request into a string-array task, or
 * faults the task with the mapped request error.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Org.Json;
using Xamarin.Facebook;
using static Xamarin.Facebook.Request;

namespace Facebook.Android.Callbacks
{
    internal class PermissionsCallback : Java.Lang.Object, ICallback, IFacebookCallback<string[]>
    {
        public void OnCompleted(Response response)
        {
            // The error is mapped with no permission names, so a permission-category error yields
            // an exception that lists none.
            if (response.Error != null)
            {
                _taskCompletionSource.SetException(response.Error.GetExceptionFromError());
                return;
            }

            List<string> permissions = DataExtensions.GetPermissions(response.GraphObject.InnerJSONObject);
            _taskCompletionSource.SetResult(permissions.ToArray());
        }

        private TaskCompletionSource<string[]> _taskCompletionSource = new TaskCompletionSource<string[]>();
        public Task<string[]> Result { get { return _taskCompletionSource.Task; } }
    }
}
