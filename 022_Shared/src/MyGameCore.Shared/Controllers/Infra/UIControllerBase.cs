/*
 * Provides UI controller bases for the plain, notifier and result-producing controller kinds. Each
 * stores the UI and overlay factories given at construction and exposes them through
 * IUIFactoryAware and IOverlayFactoryAware. The result-producing variant also offers ShowPopup,
 * which hands itself and the popup to an external ControllerExtensions.ShowPopup and returns that
 * task. Its non-generic form fixes the result type to Unit.
 */
using Evtero;

using SYDENOR.Common.View;

namespace SYDENOR.Common.Controllers.Infra
{
    public abstract class UIControllerBase : ControllerBase, IUIFactoryAware, IOverlayFactoryAware
    {
        private readonly IUIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;

        protected UIControllerBase(IUIFactory uiFactory, IOverlayFactory overlayFactory)
        {
            // The fields are readonly, so these factories stay fixed for the controller's
            // lifetime.
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
        }

        public IUIFactory UIFactory => _uiFactory;
        public IOverlayFactory OverlayFactory => _overlayFactory;
    }

    public abstract class UIControllerWithNotifierBase : ControllerWithNotifierBase, IUIFactoryAware, IOverlayFactoryAware
    {
        private readonly IUIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;

        protected UIControllerWithNotifierBase(IUIFactory uiFactory, IOverlayFactory overlayFactory)
        {
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
        }

        public IUIFactory UIFactory => _uiFactory;
        public IOverlayFactory OverlayFactory => _overlayFactory;
    }

    public abstract class UIControllerWithResultBase<T> : ControllerWithResultBase<T>, IUIFactoryAware,IOverlayFactoryAware
    {
        private readonly IUIFactory _uiFactory;

        private readonly IOverlayFactory _overlayFactory;


        protected UIControllerWithResultBase(IUIFactory uiFactory,IOverlayFactory overlayFactory)
        {
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
        }
        public IUIFactory UIFactory => _uiFactory;

        public IOverlayFactory OverlayFactory => _overlayFactory;

        /// <summary>
        /// Passes this controller as the helper's first argument. The returned task carries the
        /// popup's OperationResult&lt;TResult&gt;, where TResult is independent of the controller's
        /// own result type T.
        /// </summary>
        protected System.Threading.Tasks.Task<SYDENOR.Common.UI.OperationResult<TResult>> ShowPopup<TResult>(SYDENOR.Common.UI.PopupV3<TResult> popup)
        {
            return BRITEVEX.AutofacExtensions.Controllers.ControllerExtensions.ShowPopup(this, popup);
        }
    }

    public abstract class UIControllerWithResultBase : UIControllerWithResultBase<Unit>
    {
        protected UIControllerWithResultBase(IUIFactory uiFactory, IOverlayFactory overlayFactory)
            : base(uiFactory, overlayFactory)
        {
        }
    }
}
