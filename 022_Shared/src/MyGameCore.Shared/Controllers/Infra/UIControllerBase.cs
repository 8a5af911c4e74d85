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
        /// ShowPopup as the controller's own method, as another version calls it (TriviaTeaserRootController): the popup is shown
        /// modally in the controller's view context until it closes or the controller stops (ControllerExtensions.ShowPopup).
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
