/*
 * Base for presenters that take their typed view from PresenterParameters and track its disposal.
 * When the view raises Disposing, IsDisposed becomes true and the handler is removed, so overrides
 * of OnViewDispose should call base to keep both.
 */
using ContentSystem.Scenes;
using Evtero.Scene.V3;

namespace BRITEVEX.Presenters.Presenter
{
    public abstract class PresenterBase<T> where T : IPresenterView
    {
        protected PresenterBase(PresenterParameters parameters)
        {
            View = (T) parameters.View;
            if (View != null)
            {
                View.Disposing += OnViewDispose;
            }
        }

        public ContainerNode ViewContainer => View as ContainerNode;

        public T View { get; }

        protected bool IsDisposed { get; private set; }

        protected virtual void OnViewDispose()
        {
            IsDisposed = true;
            View.Disposing -= OnViewDispose;
        }
    }
}
