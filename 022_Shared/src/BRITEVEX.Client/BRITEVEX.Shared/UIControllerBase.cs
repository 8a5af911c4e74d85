/*
 * Base class for controllers that need both a UI factory and an overlay factory. It stores the two
 * instances passed to the constructor and exposes them read-only through properties, which satisfy
 * the two factory-aware interfaces.
 */
namespace BRITEVEX.Shared {
    using SYDENOR.Common.Controllers.Infra;
    using BRITEVEX.Shared.Common.Views.Overlays;

    public abstract class UIControllerBase
        : ControllerBase, IUIFactoryAware, IOverlayFactoryAware {
        protected readonly UIFactory _uiFactory;
        protected readonly IOverlayFactory _overlayFactory;

        /// <summary>
        /// No null check is made here, so the properties return exactly what was passed in.
        /// </summary>
        protected UIControllerBase(UIFactory uiFactory, IOverlayFactory overlayFactory) {
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
        }

        public UIFactory UIFactory {
            get { return _uiFactory; }
        }

        public IOverlayFactory OverlayFactory {
            get { return _overlayFactory; }
        }
    }
}
