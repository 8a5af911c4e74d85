/*
 * Constructor overload that wraps a common overlay factory in
 * ControllerExtensions.ViewOverlayFactory and passes null through unwrapped.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Shared
{
	public abstract partial class UIControllerWithResultBase<T>
	{
		protected UIControllerWithResultBase (UIFactory uiFactory, SYDENOR.Common.View.IOverlayFactory overlayFactory)
			: this (uiFactory, overlayFactory == null ? null : new ControllerExtensions.ViewOverlayFactory(overlayFactory))
		{
		}
	}
}
