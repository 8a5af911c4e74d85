/*
 * Shows a popup in the game and awaits its Close event, returning the result that event carries.
 * ShowModal first takes the view context's lock and keeps it until the popup closes; Show skips
 * the lock. Both go through ShowOn, which adds the popup, waits for it to close and removes it
 * again. Cancellation at any stage yields a default-constructed OperationResult instead of an
 * exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.Src.Utils;

namespace SYDENOR.Common.UI
{
    public static class PopupViewContextExtensions
    {
        public static async Task<OperationResult<T>> ShowModal<T>(this IViewContext viewContext, Popup<T> popup, CancellationToken cancellationToken, IShowingBehaviour showingBehaviour = null)
        {
            if (cancellationToken.IsCancellationRequested)
                return new OperationResult<T>();

            IViewContext locked;
            try
            {
                // ConfigureAwait(true) resumes on the captured context, since ShowOn insists on
                // the game thread.
                locked = await viewContext.Lock(cancellationToken).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                return new OperationResult<T>();
            }

            // The locked context is disposed once ShowOn finishes, whether it returns or throws.
            using (locked)
                return await ShowOn(locked, popup, cancellationToken, showingBehaviour).ConfigureAwait(true);
        }

        public static Task<OperationResult<T>> Show<T>(this IViewContext viewContext, Popup<T> popup, CancellationToken cancellationToken, IShowingBehaviour showingBehaviour = null)
        {
            if (cancellationToken.IsCancellationRequested)
                return Task.FromResult(new OperationResult<T>());
            return ShowOn(viewContext, popup, cancellationToken, showingBehaviour);
        }

        private static async Task<OperationResult<T>> ShowOn<T>(IViewContext context, Popup<T> popup, CancellationToken cancellationToken, IShowingBehaviour showingBehaviour)
        {
            // The linked token also ends the wait when the view context is disposed, not only when
            // the caller cancels.
            var token = CancellationTokenSource.CreateLinkedTokenSource(context.DisposeToken, cancellationToken).Token;
            if (token.IsCancellationRequested)
                return new OperationResult<T>();

            // This check runs after the cancellation test, so a cancelled call returns without
            // needing the game thread.
            Guard.EnsureThread(Guard.ThreadType.GameThread);

            var game = popup.Game;
            // With a showing behaviour, a new holder object is added to the game and the behaviour
            // shows the popup on it; without one, the popup is added directly.
            var holder = showingBehaviour == null ? null : new SceneObject(game);
            IDisposable shown = null;
            if (holder == null)
                game.AddComponent(popup);
            else
            {
                game.AddComponent(holder);
                shown = showingBehaviour.Show(holder, popup);
            }
            try
            {
                // Subscribing before OnShow means a Close raised during OnShow is still caught.
                var closed = TaskUtils.FromEvent<OperationResult<T>>(a => popup.Close += a, a => popup.Close -= a, token);
                popup.OnShow();
                return await closed.ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                // Cancellation from either token ends the wait with a default result.
                return new OperationResult<T>();
            }
            finally
            {
                // Cleanup mirrors the add: either the popup is removed, or the behaviour's handle
                // is disposed and then the holder is removed.
                if (holder == null)
                    game.RemoveComponent(popup);
                else
                {
                    shown.Dispose();
                    game.RemoveComponent(holder);
                }
            }
        }
    }
}
