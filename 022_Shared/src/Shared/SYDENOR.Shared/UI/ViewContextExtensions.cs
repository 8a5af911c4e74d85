/*
 * Creates a popup and shows it modally while holding the view context lock. It returns a
 * parameterless OperationResult whenever stopToken is found cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI
{
    public static partial class ViewContextExtensions
    {
        public static async Task<OperationResult<T>> CreateAndShowPopup<T, TScene>(this IViewContext viewContext,
            Func<IContentViewWithResult<T, TScene>> func, CancellationToken stopToken, IShowingBehavior<AbstractNode> showingBehavior = null)
            where TScene : AbstractNode
        {
            // Checked before and again after waiting for the lock, since cancellation may happen
            // while waiting.
            if (stopToken.IsCancellationRequested)
                return new OperationResult<T>();

            using (var lockedContext = await viewContext.Lock())
            {
                if (stopToken.IsCancellationRequested)
                    return new OperationResult<T>();

                IContentViewWithResult<T, TScene> popupContent;
                try
                {
                    popupContent = await TaskUtils.Run(func);
                }
                catch
                {
                    // A creation failure after cancellation is reported as the empty result;
                    // otherwise the exception is rethrown.
                    if (stopToken.IsCancellationRequested)
                        return new OperationResult<T>();
                    throw;
                }

                // The popup is disposed once ShowModal finishes, and lockedContext is disposed
                // after it.
                using (popupContent)
                {
                    return await lockedContext.ShowModal(popupContent, stopToken, showingBehavior ?? ViewContext.ShowingBehaviors<AbstractNode>.NullShowingBehavior());
                }
            }
        }
    }
}
