/*
 * Binds a container view and its navigation stack to a lifetime, and shows content views on that
 * container, returning their result when they close. Modal shows pass through a one-slot async
 * semaphore so they run one at a time; Lock takes the same slot and returns a child context whose
 * disposal releases it. Children from Lock and CreateChild share view, stack, Id and semaphore but
 * own a cancellation source linked to the parent's, so disposing a parent cancels shows running in
 * its children. Cancelled shows return an empty OperationResult instead of throwing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using Evtero.Src.Utils;
using Nito.AsyncEx;
using BRITEVEX.Shared.Logging;
using XLog;

namespace SYDENOR.Common.UI.ViewContext
{
    public class ViewContext : IViewContext
    {
        static readonly Logger Log = LogManager.Default.GetLogger("ViewContext");

        readonly ContainerNode _view;
        readonly NavigationStack _navigationStack;
        readonly Action _disposeCallback;
        readonly CancellationTokenSource _disposeCts;
        readonly AsyncSemaphore _semaphore;

        /// <summary>
        /// Root constructor: without an id it generates a 32-digit hex Guid string, and it has no
        /// dispose callback and no outer lifetime.
        /// </summary>
        public ViewContext(ContainerNode view, NavigationStack navigationStack, string id = null)
            : this(view, navigationStack, id ?? Guid.NewGuid().ToString("N"), null, CancellationToken.None)
        {
        }

        ViewContext(ContainerNode view, NavigationStack navigationStack, string id, Action disposeCallback, CancellationToken lifetime)
        {
            _view = view;
            _navigationStack = navigationStack;
            _disposeCallback = disposeCallback;
            // Linked even to CancellationToken.None so every context owns a source it can cancel
            // apart from its parent.
            _disposeCts = CancellationTokenSource.CreateLinkedTokenSource(lifetime);
            _semaphore = new AsyncSemaphore(1);
            Id = id;
        }

        public string Id { get; }

        public ContainerNode View => _view;

        public CancellationToken DisposeToken => _disposeCts.Token;

        public bool IsAlive => !_disposeCts.IsCancellationRequested;

        /// <summary>
        /// True while a modal show or a Lock child holds the single semaphore slot.
        /// </summary>
        public bool IsLocked => _semaphore.CurrentCount == 0;

        public void Dispose()
        {
            // Repeated calls do nothing once the source is cancelled.
            if (_disposeCts.IsCancellationRequested)
                return;

            // For a Lock child the callback releases the semaphore before this context's shows are
            // cancelled.
            _disposeCallback?.Invoke();
            _disposeCts.Cancel();
        }

        /// <summary>
        /// Both ShowModal overloads only adapt the content view: they pass its Content plus lambdas
        /// that attach and detach a handler on its Closed event.
        /// </summary>
        public Task<OperationResult<T>> ShowModal<T, TContentScene>(IContentViewWithResult<T, TContentScene> contentViewWithResult,
            CancellationToken cancellationToken, IShowingBehavior<AbstractNode> showingBehavior = null)
            where TContentScene : AbstractNode
        {
            return ShowModalInternal<T>(contentViewWithResult, contentViewWithResult.Content,
                a => contentViewWithResult.Closed += a, a => contentViewWithResult.Closed -= a, cancellationToken, showingBehavior);
        }

        public Task<OperationResult<T>> ShowModal<T>(IContentViewWithResult<T> contentViewWithResult,
            CancellationToken cancellationToken, IShowingBehavior<AbstractNode> showingBehavior = null)
        {
            return ShowModalInternal<T>(contentViewWithResult, contentViewWithResult.Content,
                a => contentViewWithResult.Closed += a, a => contentViewWithResult.Closed -= a, cancellationToken, showingBehavior);
        }

        /// <summary>
        /// Non-modal: skips the semaphore, so it can overlap modal shows and other Show calls.
        /// </summary>
        public Task<OperationResult<T>> Show<T, TContentScene>(IContentViewWithResult<T, TContentScene> contentViewWithResult,
            CancellationToken cancellationToken, IShowingBehavior<AbstractNode> showingBehavior = null)
            where TContentScene : AbstractNode
        {
            Log.Info(LogCategory.UiEngine, "Show - " + contentViewWithResult.GetType().Name);
            // Linked so either the caller's token or this context's disposal ends the show.
            var token = CancellationTokenSource.CreateLinkedTokenSource(_disposeCts.Token, cancellationToken).Token;
            return ShowInternal<T>(contentViewWithResult, contentViewWithResult.Content,
                a => contentViewWithResult.Closed += a, a => contentViewWithResult.Closed -= a, token, showingBehavior);
        }

        async Task<OperationResult<T>> ShowModalInternal<T>(IContentView<AbstractNode> content, AbstractNode scene,
            Action<Action<OperationResult<T>>> subscribe, Action<Action<OperationResult<T>>> unsubscribe,
            CancellationToken cancellationToken, IShowingBehavior<AbstractNode> showingBehavior)
        {
            Log.Info(LogCategory.UiEngine, "ShowModal - " + content.GetType().Name);
            var token = CancellationTokenSource.CreateLinkedTokenSource(_disposeCts.Token, cancellationToken).Token;

            // Guards Release so a wait cancelled before getting the slot does not free a slot it
            // never held.
            bool lockTaken = false;
            try
            {
                // ConfigureAwait(true) resumes on the captured context, which ShowInternal needs
                // because it insists on the game thread.
                await _semaphore.WaitAsync(token).ConfigureAwait(true);
                lockTaken = true;

                return await ShowInternal(content, scene, subscribe, unsubscribe, token, showingBehavior).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                // Reached when cancelled while waiting for the slot; ShowInternal handles
                // cancellation during the show itself.
                Log.Debug(LogCategory.UiEngine, string.Format("Showing modal {0} was cancelled", content.GetType().Name));
                return new OperationResult<T>();
            }
            finally
            {
                if (lockTaken)
                    _semaphore.Release();
            }
        }

        async Task<OperationResult<T>> ShowInternal<T>(IContentView<AbstractNode> content, AbstractNode scene,
            Action<Action<OperationResult<T>>> subscribe, Action<Action<OperationResult<T>>> unsubscribe,
            CancellationToken cancellationToken, IShowingBehavior<AbstractNode> showingBehavior)
        {
            // An already cancelled token returns before anything is registered in the navigation
            // stack.
            if (cancellationToken.IsCancellationRequested)
                return new OperationResult<T>();

            Guard.EnsureThread(Guard.ThreadType.GameThread);

            // Registered for the whole show and unregistered in finally, on close, cancellation or
            // failure alike.
            _navigationStack.Register(content);
            try
            {
                // The disposable returned by the showing behaviour is disposed when the block
                // exits, after the result arrives or on cancellation.
                using ((showingBehavior ?? ShowingBehaviors<AbstractNode>.DefaultShowingBehavior()).Show(_view, scene))
                {
                    // Subscribed to Closed before DoOpen, so content that closes while opening
                    // still delivers its result.
                    var closed = TaskUtils.FromEvent(subscribe, unsubscribe, cancellationToken);
                    content.DoOpen();
                    return await closed.ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {
                return new OperationResult<T>();
            }
            finally
            {
                _navigationStack.Unregister(content);
            }
        }

        /// <summary>
        /// Waits for the modal slot, then returns a child whose Dispose releases it; until then
        /// ShowModal on any context sharing this semaphore waits. Throws if already disposed; the
        /// wait itself ends only through the given token.
        /// </summary>
        public async Task<IViewContext> Lock(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (_disposeCts.IsCancellationRequested)
                throw new ObjectDisposedException("ViewContext");

            await _semaphore.WaitAsync(cancellationToken).ConfigureAwait(true);

            // The child's lifetime is this context's token, so disposing this context also cancels
            // the child.
            return new ViewContext(_view, _navigationStack, Id, _semaphore.Release, _disposeCts.Token);
        }

        /// <summary>
        /// The child ends with this context or the given token; disposing the child leaves the
        /// parent alive.
        /// </summary>
        public IViewContext CreateChild(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (_disposeCts.IsCancellationRequested)
                throw new ObjectDisposedException("ViewContext");

            var lifetime = CancellationTokenSource.CreateLinkedTokenSource(_disposeCts.Token, cancellationToken).Token;
            return new ViewContext(_view, _navigationStack, Id, null, lifetime);
        }

        public delegate ViewContext Factory(ContainerNode view, string id = null);
    }
}
