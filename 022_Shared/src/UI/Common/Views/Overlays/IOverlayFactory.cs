/*
 * Factory that shows an overlay in a view context and returns an IDisposable.
 */
using System;
using Autofac;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Common.Views.Overlays
{
    public interface IOverlayFactory
    {
        IDisposable Show(IViewContext viewContext);
    }
}
