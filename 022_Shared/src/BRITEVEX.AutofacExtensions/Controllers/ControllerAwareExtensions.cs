/*
 * Shortcut extensions for controllers that carry an overlay factory: each one passes the
 * controller's own OverlayFactory to the matching overload that takes the factory explicitly.
 */
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using Evtero.Scene.V3;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    public static class ControllerAwareExtensions
    {
        public static Task<OperationResult<TResult>> Create<TResult, TController>(this TController @this, System.Func<TResult> func, IViewContext viewContext = null)
            where TController : ControllerBase, IOverlayFactoryAware =>
            @this.Create(@this.OverlayFactory, func, viewContext);
        
        /// <summary>
        /// The scene type must derive from AbstractNode; viewContext and showingBehavior pass
        /// through unchanged, null included.
        /// </summary>
        public static Task<OperationResult<TResult>> CreateAndShowPopup<TResult, TController, TScene>(this TController @this, System.Func<IContentViewWithResult<TResult, TScene>> func, IViewContext viewContext = null, IShowingBehavior<AbstractNode> showingBehavior = null)
            where TController: ControllerBase, IOverlayFactoryAware 
            where TScene : AbstractNode =>
            @this.CreateAndShowPopup(@this.OverlayFactory, func, viewContext, showingBehavior);
    }
}
