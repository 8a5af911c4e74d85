/*
 * Shows a content-view popup through the controller's own overlay factory and node-based showing
 * behaviours. It returns a PopupShowing that exposes both the raw result task and a completion
 * flag.
 */
using System;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using Evtero.Scene.V3;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    public static class ShowingBehaviorsPopupExtensions
    {
        public static PopupShowing<TResult> CreateAndShowPopup<TResult, TController, TScene>(this TController @this,
            Func<IContentViewWithResult<TResult, TScene>> func, IShowingBehavior<AbstractNode> showingBehaviors,
            IViewContext viewContext = null)
            where TController : ControllerBase, IOverlayFactoryAware
            where TScene : AbstractNode
        {
            return new PopupShowing<TResult>(@this.CreateAndShowPopup(@this.OverlayFactory, func, viewContext, showingBehaviors));
        }
    }
}
