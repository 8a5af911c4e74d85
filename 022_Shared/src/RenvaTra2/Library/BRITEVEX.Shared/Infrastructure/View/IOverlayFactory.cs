/*
 * Overlay factories return an IDisposable from Show for a view context; the text variant adds
 * purchase-in-process text, with a showingTextDelay default of 3000.
 */
using System;
using SYDENOR.Common.UI;

namespace SYDENOR.Common.View
{
    public interface IOverlayFactory
    {
        IDisposable Show(IViewContext viewContext);
    }

    public interface IOverlayFactoryAware
    {
        IOverlayFactory OverlayFactory { get; }
    }
    
    public interface IOverlayFactoryWithText: IOverlayFactory
    {
        IOverlayFactoryWithText WithPurchaseInProcessText(int showingTextDelay = 3000);
    }
}
