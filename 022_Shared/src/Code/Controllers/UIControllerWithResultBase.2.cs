using System;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Shared
{
	public abstract partial class UIControllerWithResultBase<T>
	{
		// Newer controllers hand the overlay factory of SYDENOR.Common.View (the same Show(viewContext) contract).
		protected UIControllerWithResultBase (UIFactory uiFactory, SYDENOR.Common.View.IOverlayFactory overlayFactory)
			: this (uiFactory, overlayFactory == null ? null : new CommonViewOverlayFactory(overlayFactory))
		{
		}

		// Shows the overlays of a SYDENOR.Common.View overlay factory.
		private class CommonViewOverlayFactory : IOverlayFactory
		{
			private readonly SYDENOR.Common.View.IOverlayFactory _overlayFactory;

			public CommonViewOverlayFactory(SYDENOR.Common.View.IOverlayFactory overlayFactory)
			{
				_overlayFactory = overlayFactory;
			}

			public IDisposable Show(IViewContext viewContext)
			{
				return _overlayFactory.Show(viewContext);
			}
		}
	}
}
