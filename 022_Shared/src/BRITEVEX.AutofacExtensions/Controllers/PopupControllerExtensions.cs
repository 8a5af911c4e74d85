using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    /// <summary>
    /// An older Popup&lt;T&gt; created and shown by a controller whose overlay factory is the newer
    /// SYDENOR.Common.View.IOverlayFactory (the machines' balance checks): the same showing as
    /// BRITEVEX.Shared.ControllerExtensions.CreateAndShowPopup, the overlay shown while the popup is created.
    /// </summary>
    public static class PopupControllerExtensions
    {
        public static Task<OperationResult<T>> CreateAndShowPopup<T>(
            this ControllerBase @this,
            IOverlayFactory overlayFactory,
            Func<Popup<T>> func,
            IViewContext viewContext = null,
            IShowingBehaviour showingBehaviour = null)
        {
            return BRITEVEX.Shared.ControllerExtensions.CreateAndShowPopup(@this, new BRITEVEX.Shared.ControllerExtensions.ViewOverlayFactory(overlayFactory), func, viewContext, showingBehaviour);
        }

        // The caller names a showing behaviour of the V3 nodes (TournamaniaWinMonitorController: the invisible one, no
        // fade behind the popup). An older popup is not a node: it stands among the game's top components by itself,
        // with nothing faded behind it, which is that behaviour's showing; so it is shown as the call above shows it.
        public static Task<OperationResult<T>> CreateAndShowPopup<T, TScene>(
            this ControllerBase @this,
            IOverlayFactory overlayFactory,
            Func<Popup<T>> func,
            IViewContext viewContext,
            IShowingBehavior<TScene> showingBehavior)
            where TScene : Evtero.Scene.V3.AbstractNode
        {
            return CreateAndShowPopup(@this, overlayFactory, func, viewContext);
        }

        // An older popup already created, shown in the given view context (LottoBonusPremiumController's are-you-sure popup,
        // created with its view's tag): the same showing as BRITEVEX.Shared.ControllerExtensions.ShowPopup.
        public static Task<OperationResult<T>> ShowPopup<T>(this ControllerBase @this, Popup<T> popup, IViewContext viewContext)
        {
            return BRITEVEX.Shared.ControllerExtensions.ShowPopup(@this, popup, viewContext);
        }
    }
}
