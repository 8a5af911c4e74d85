using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Evtero.Src.Utils;

namespace SYDENOR.Common.UI
{
    /// <summary>
    /// Shows a popup of the older SceneObject generation (Popup&lt;T&gt;) from a view context of nodes: the context is
    /// locked while it shows (one modal at a time, as its own ShowModal), the popup is put among the game's top
    /// components (drawn and updated over the nodes) until it closes or the token is cancelled (a cancelled result).
    /// </summary>
    public static class PopupViewContextExtensions
    {
        public static async Task<OperationResult<T>> ShowModal<T>(this IViewContext viewContext, Popup<T> popup, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new OperationResult<T>();

            IViewContext locked;
            try
            {
                locked = await viewContext.Lock(cancellationToken).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                return new OperationResult<T>();
            }

            using (locked)
            {
                var token = CancellationTokenSource.CreateLinkedTokenSource(locked.DisposeToken, cancellationToken).Token;
                if (token.IsCancellationRequested)
                    return new OperationResult<T>();

                Guard.EnsureThread(Guard.ThreadType.GameThread);

                var game = popup.Game;
                game.AddComponent(popup);
                try
                {
                    var closed = TaskUtils.FromEvent<OperationResult<T>>(a => popup.Close += a, a => popup.Close -= a, token);
                    popup.OnShow();
                    return await closed.ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    return new OperationResult<T>();
                }
                finally
                {
                    game.RemoveComponent(popup);
                }
            }
        }
    }
}
