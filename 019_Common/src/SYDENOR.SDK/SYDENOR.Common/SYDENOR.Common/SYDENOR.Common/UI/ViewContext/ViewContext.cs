/*
 * Scopes popup display to one scene view. While a popup is shown it is registered on a shared
 * navigation stack, and the task returned by Show or ShowModal completes when the popup closes or
 * when either the caller's token or this context's dispose token is cancelled. ShowModal and Lock
 * share a one-slot async semaphore, so modal popups from this context show one at a time, and a
 * locked child holds the slot until it is disposed. Disposing cancels DisposeToken, which ends
 * pending shows started here, and runs the optional callback; a second Dispose does nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Src.Utils;
using Nito.AsyncEx;
using BRITEVEX.Shared.Logging;
using XLog;

namespace SYDENOR.Common.UI.ViewContext
{
    public class ViewContext : IViewContext
    {
        readonly SceneObject _view;
        readonly NavigationStack _navigationStack;
        readonly Action _disposeCallback;

        /// <summary>
        /// Cancelled on disposal; its token is linked into every show, so disposing aborts pending
        /// popups.
        /// </summary>
        readonly CancellationTokenSource _disposeCts;
        /// <summary>
        /// A count of one makes it an awaitable mutex.
        /// </summary>
        readonly AsyncSemaphore _semaphore;

        public CancellationToken DisposeToken
        {
            get { return _disposeCts.Token; }
        }

        public ViewContext(SceneObject view, NavigationStack navigationStack, Action disposeCallback = null)
        {
            _view = view;
            _navigationStack = navigationStack;
            _disposeCallback = disposeCallback;
            _disposeCts = new CancellationTokenSource();
            _semaphore = new AsyncSemaphore(1);
        }

        static readonly Logger Log = LogManager.Default.GetLogger("ViewContext");

        void IDisposable.Dispose()
        {
            // The cancelled state doubles as a disposed flag, so a repeated Dispose neither reruns
            // the callback nor cancels again.
            if (_disposeCts.IsCancellationRequested)
                return;

            // For a context created by Lock, this releases the parent's semaphore.
            if (_disposeCallback != null)
                _disposeCallback();

            _disposeCts.Cancel();
        }

        public SceneObject View
        {
            get { return _view; }
        }

        public async Task<OperationResult<T>> ShowModal<T>(Popup<T> popup, CancellationToken cancellationToken, IShowingBehaviour showingBehaviour = null)
        {
            Log.Info(LogCategory.UiEngine, "ShowModal - " + popup.GetType().Name);
            // Linking the two tokens lets either the caller or disposal of this context cancel
            // both the wait and the popup.
            CancellationToken token = CancellationTokenSource.CreateLinkedTokenSource(_disposeCts.Token, cancellationToken).Token;

            bool lockTokenTaken = false;
            try
            {
                // The wait itself can be cancelled; if that happens nothing was acquired, which is
                // why the flag guards Release below.
                await _semaphore.WaitAsync(token).ConfigureAwait(true);
                lockTokenTaken = true;

                return await ShowInternal(popup, token, showingBehaviour).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                Log.Debug(LogCategory.UiEngine, string.Format("Showing modal {0} was cancelled", popup.GetType().Name));
                // Cancellation yields a default-constructed result instead of an exception.
                return new OperationResult<T>();
            }
            finally
            {
                if (lockTokenTaken)
                    _semaphore.Release();
            }
        }

        /// <summary>
        /// Unlike ShowModal, this does not take the semaphore, so these popups can overlap a modal
        /// one.
        /// </summary>
        public Task<OperationResult<T>> Show<T>(Popup<T> popup, CancellationToken cancellationToken,
            IShowingBehaviour showingBehaviour = null)
        {
            Log.Info(LogCategory.UiEngine, "Show - " + popup.GetType().Name);
            CancellationToken token =
                CancellationTokenSource.CreateLinkedTokenSource(_disposeCts.Token, cancellationToken).Token;
            return ShowInternal(popup, token, showingBehaviour);
        }

        async Task<OperationResult<T>> ShowInternal<T>(Popup<T> popup, CancellationToken cancellationToken, IShowingBehaviour showingBehaviour)
        {
            // An already-cancelled token returns before anything is registered.
            if (cancellationToken.IsCancellationRequested) return new OperationResult<T>();

            Guard.EnsureThread(Guard.ThreadType.GameThread);

            Action<Action<OperationResult<T>>> add = null;
            Action<Action<OperationResult<T>>> remove = null;

            // Registered before showing and unregistered in finally, so every registered popup is
            // removed again on every exit path.
            _navigationStack.Register(popup);

            try
            {
                IShowingBehaviour behaviour = showingBehaviour ?? new DefaultShowingBeahaviour();
                // The object returned by the behaviour's Show is disposed on leaving this block,
                // after the popup closes or the wait is cancelled.
                using (behaviour.Show(_view, popup))
                {
                    popup.OnShow();
                    add = a => popup.Close += a;
                    remove = a => popup.Close -= a;

                    // The add and remove delegates let the helper attach to and detach from the
                    // popup's Close event for this wait, and the token can end that wait early.
                    return await TaskUtils.FromEvent(add, remove, cancellationToken).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {
                return new OperationResult<T>();
            }
            finally
            {
                _navigationStack.Unregister(popup);
            }
        }

        /// <summary>
        /// Waits for the semaphore and returns a child context whose disposal releases it, so modal
        /// shows on this context wait until that child is disposed.
        /// </summary>
        public async Task<IViewContext> Lock(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (_disposeCts.IsCancellationRequested)
                throw new ObjectDisposedException("ViewContext");

            await _semaphore.WaitAsync().ConfigureAwait(true);

            return new ViewContext(_view, _navigationStack, _semaphore.Release);
        }

        /// <summary>
        /// The child shares the view and navigation stack but has its own semaphore and dispose
        /// token, so disposing the parent does not cancel the child's popups.
        /// </summary>
        public IViewContext CreateChild(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (_disposeCts.IsCancellationRequested)
                throw new ObjectDisposedException("ViewContext");

            return new ViewContext(_view, _navigationStack);
        }

        public delegate ViewContext Factory(SceneObject view);
    }
}
