using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Shared
{
	public abstract partial class UIControllerWithResultBase<T>
	{
		// Newer controllers hand the overlay factory of SYDENOR.Common.View (the same Show(viewContext) contract).
		protected UIControllerWithResultBase (UIFactory uiFactory, SYDENOR.Common.View.IOverlayFactory overlayFactory)
			: this (uiFactory, overlayFactory == null ? null : new ControllerExtensions.ViewOverlayFactory(overlayFactory))
		{
		}
	}
}
