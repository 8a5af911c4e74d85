/*
 * Base for controllers that produce a result of type T and must create UI and overlays. It stores
 * the two factories and exposes them through the IUIFactoryAware and IOverlayFactoryAware
 * properties. The non-generic subclass fixes the result type to Unit for controllers that report
 * only completion.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Shared
{
	public abstract partial class UIControllerWithResultBase<T> : ControllerWithResultBase<T>, IUIFactoryAware, IOverlayFactoryAware
	{
		protected readonly UIFactory _uiFactory;
		protected readonly IOverlayFactory _overlayFactory;

		protected UIControllerWithResultBase (UIFactory uiFactory, IOverlayFactory overlayFactory)
		{
			_uiFactory = uiFactory;
			_overlayFactory = overlayFactory;
		}

		public UIFactory UIFactory { get { return _uiFactory; } }
		public IOverlayFactory OverlayFactory { get { return _overlayFactory; } }
	}

	public abstract class UIControllerWithResultBase : UIControllerWithResultBase<Evtero.Unit>
	{
		protected UIControllerWithResultBase (UIFactory uiFactory, IOverlayFactory overlayFactory)
			: base (uiFactory, overlayFactory)
		{

		}
	}
}
