/*
 * Wraps a ViewContext and counts the active modal dialogs and locks. It raises ContextLocked when
 * the count rises from 0 to 1 and ContextUnlocked when it falls back to 0. ShowModal holds for the
 * whole await and releases in finally, so a failure or cancellation still releases. Lock holds
 * until the returned context's dispose token fires. Show, CreateChild and the remaining members
 * pass straight through and leave the count alone.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;

namespace BRITEVEX.Machines.UI
{
    public class MachinesViewContext : IViewContext
    {
        private readonly ViewContext _context;
        /// <summary>
        /// Nested holds add up: with two modals open the count is 2, and ContextUnlocked fires only
        /// after both finish.
        /// </summary>
        private int _holds;

        public event Action ContextLocked = delegate { };
        public event Action ContextUnlocked = delegate { };

        public MachinesViewContext(ContainerNode view, NavigationStack navigationStack)
        {
            _context = new ViewContext(view, navigationStack);
        }

        public string Id => _context.Id;
        public ContainerNode View => _context.View;
        public CancellationToken DisposeToken => _context.DisposeToken;
        public bool IsAlive => _context.IsAlive;
        public bool IsLocked => _holds > 0;

        public Task<OperationResult<T>> ShowModal<T, TContentScene>(IContentViewWithResult<T, TContentScene> contentViewWithResult,
            CancellationToken cancellationToken, IShowingBehavior<AbstractNode> showingBehavior = null)
            where TContentScene : AbstractNode
        {
            return Held(() => _context.ShowModal(contentViewWithResult, cancellationToken, showingBehavior));
        }

        public Task<OperationResult<T>> ShowModal<T>(IContentViewWithResult<T> contentViewWithResult,
            CancellationToken cancellationToken, IShowingBehavior<AbstractNode> showingBehavior = null)
        {
            return Held(() => _context.ShowModal(contentViewWithResult, cancellationToken, showingBehavior));
        }

        public Task<OperationResult<T>> Show<T, TContentScene>(IContentViewWithResult<T, TContentScene> contentViewWithResult,
            CancellationToken cancellationToken, IShowingBehavior<AbstractNode> showingBehavior = null)
            where TContentScene : AbstractNode
        {
            return _context.Show(contentViewWithResult, cancellationToken, showingBehavior);
        }

        public async Task<IViewContext> Lock(CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(true) resumes on the captured context, so Hold and the events run
            // there.
            var locked = await _context.Lock(cancellationToken).ConfigureAwait(true);
            Hold();
            // Release runs when the locked context's token is cancelled; if it is already
            // cancelled, Register invokes Release at once.
            locked.DisposeToken.Register(Release);
            return locked;
        }

        public IViewContext CreateChild(CancellationToken cancellationToken = default(CancellationToken))
        {
            return _context.CreateChild(cancellationToken);
        }

        public void Dispose()
        {
            _context.Dispose();
        }

        private async Task<OperationResult<T>> Held<T>(Func<Task<OperationResult<T>>> show)
        {
            // Hold comes before the show call, so ContextLocked is raised before the dialog
            // starts.
            Hold();
            try
            {
                return await show().ConfigureAwait(true);
            }
            finally
            {
                Release();
            }
        }

        private void Hold()
        {
            if (++_holds == 1)
                ContextLocked();
        }

        private void Release()
        {
            if (--_holds == 0)
                ContextUnlocked();
        }

        public delegate MachinesViewContext Factory(ContainerNode view);
    }
}
