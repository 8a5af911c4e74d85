using System;
using System.Threading.Tasks;

using Java.Lang;

using Xamarin.Facebook;

using Exception = Java.Lang.Exception;

namespace Facebook.Android.Callbacks
{
    /// <summary>
    /// A callback which completes a task as soon as the session state becomes one of certain states.
    /// If an error is reported, the task faults with that error.
    /// </summary>
    public class SessionStateCallback : Java.Lang.Object, Session.IStatusCallback, IFacebookCallback<SessionState>
    {
        private readonly SessionState[] _importantStates;
        readonly TaskCompletionSource<SessionState> _tcs = new TaskCompletionSource<SessionState>();

        #region Implementation of Session.IStatusCallback

        public SessionStateCallback(params SessionState[] importantStates)
        {
            _importantStates = importantStates;
            _tcs = new TaskCompletionSource<SessionState>();
        }

        public void Call(Session session, SessionState state, Exception ex)
        {
            if (ex != null)
            {
                session.RemoveCallback(this);
                _tcs.SetException(ex.ToFacebookException());
            }
            else if (Array.IndexOf(_importantStates, state) != -1)
            {
                session.RemoveCallback(this);
                _tcs.SetResult(state);
            }
        }

        /// <summary>
        /// Returns the state which the session had when the callback was called.
        /// </summary>
        public Task<SessionState> Result
        {
            get
            {
                return _tcs.Task;
            }
        }

        #endregion
    }
}
