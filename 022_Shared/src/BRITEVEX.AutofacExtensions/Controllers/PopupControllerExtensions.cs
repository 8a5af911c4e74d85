/*
 * Popup helpers that take an explicit overlay factory. Every overload ends in
 * BRITEVEX.Shared.ControllerExtensions, either directly or through another overload here.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    public static class PopupControllerExtensions
    {
        public static Task<OperationResult<T>> CreateAndShowPopup<T>(
            this ControllerBase @this,
            IOverlayFactory overlayFactory,
            Func<Popup<T>> func,
            IViewContext viewContext = null,
            IShowingBehaviour showingBehaviour = null)
        {
            // Wraps the overlay factory in ControllerExtensions.ViewOverlayFactory before handing
            // it to the shared CreateAndShowPopup.
            return BRITEVEX.Shared.ControllerExtensions.CreateAndShowPopup(@this, new BRITEVEX.Shared.ControllerExtensions.ViewOverlayFactory(overlayFactory), func, viewContext, showingBehaviour);
        }

        public static Task<OperationResult<T>> CreateAndShowPopup<T, TScene>(
            this ControllerBase @this,
            IOverlayFactory overlayFactory,
            Func<Popup<T>> func,
            IViewContext viewContext,
            IShowingBehavior<TScene> showingBehavior)
            where TScene : Evtero.Scene.V3.AbstractNode
        {
            // Adapts a node-based behaviour through NodeShowingBehaviour and reuses the overload
            // above; a null behaviour stays null.
            return CreateAndShowPopup(@this, overlayFactory, func, viewContext,
                showingBehavior == null ? null : new OverlayAwarePopupExtensions.NodeShowingBehaviour<TScene>(showingBehavior));
        }

        /// <summary>
        /// Shows an already built popup; no overlay factory or showing behaviour is passed.
        /// </summary>
        public static Task<OperationResult<T>> ShowPopup<T>(this ControllerBase @this, Popup<T> popup, IViewContext viewContext)
        {
            return BRITEVEX.Shared.ControllerExtensions.ShowPopup(@this, popup, viewContext);
        }
    }
}
