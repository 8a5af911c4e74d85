/*
 * Declares a view context that shows content views, modal or not, and awaits their
 * OperationResult. It can be locked or can create child contexts, and it exposes an Id, a liveness
 * flag and a lock flag; it is disposable.
 */
using Evtero.Scene.V3;
using Core.UI;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI.ViewContext;
using System;
using System.Threading;
using System.Threading.Tasks;
using Core;

namespace SYDENOR.Common.UI
{
    public interface IViewContext : IViewContext<ContainerNode>, IDisposable
    {
        string Id { get; }

        bool IsAlive { get; }

        bool IsLocked { get; }

        /// <summary>
        /// ShowModal and Show require a cancellation token and take an optional showing behavior,
        /// null by default; each returns the view's result asynchronously.
        /// </summary>
        Task<OperationResult<T>> ShowModal<T, TContentScene>(
			IContentViewWithResult<T, TContentScene> contentViewWithResult,
            CancellationToken cancellationToken,
            IShowingBehavior<AbstractNode> showingBehavior = null)
			where TContentScene: AbstractNode;

		Task<OperationResult<T>> ShowModal<T>(
			IContentViewWithResult<T> contentViewWithResult,
			CancellationToken cancellationToken,
			IShowingBehavior<AbstractNode> showingBehavior = null);

		Task<OperationResult<T>> Show<T, TContentScene>(
			IContentViewWithResult<T, TContentScene> contentViewWithResult,
			CancellationToken cancellationToken,
			IShowingBehavior<AbstractNode> showingBehavior = null)
			where TContentScene : AbstractNode;

		Task<IViewContext> Lock(CancellationToken cancellationToken = default(CancellationToken));

        IViewContext CreateChild(CancellationToken cancellationToken = default(CancellationToken));
    }
}
