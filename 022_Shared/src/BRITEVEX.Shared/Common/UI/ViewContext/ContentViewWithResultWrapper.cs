/*
 * Adapts an IContentViewWithResult<T> to the IContentViewWithResult<T, AbstractNode> and
 * ICancellable interfaces. Every call, every event subscription and the Content read go straight
 * to the wrapped view, so the wrapper keeps no state of its own.
 */
using System;
using Core;
using Evtero.Scene.V3;
using SYDENOR.Common.Navigation;

namespace SYDENOR.Common.UI.ViewContext
{
    public class ContentViewWithResultWrapper<T> : IContentViewWithResult<T, AbstractNode>, ICancellable
    {
        private readonly IContentViewWithResult<T> _origin;

        public ContentViewWithResultWrapper(IContentViewWithResult<T> origin)
        {
            _origin = origin;
        }
        
        public void Cancel()
        {
            _origin.Cancel();
        }

        public void Dispose()
        {
            _origin.Dispose();
        }

        public void DoClose(T result)
        {
            _origin.DoClose(result);
        }

        public void DoOpen()
        {
            _origin.DoOpen();
        }

        public event Action<OperationResult<T>> Closed
        {
            add { _origin.Closed += value; }
            remove { _origin.Closed -= value; }
        }

        public event Action Opened
        {
            add { _origin.Opened += value; }
            remove { _origin.Opened -= value; }
        }

        /// <summary>
        /// Read from the wrapped view on each access, so it always reflects that view's current
        /// content.
        /// </summary>
        public AbstractNode Content => _origin.Content;
    }
}
