/*
 * Extension methods that let a controller carrying its own overlay factory build results or show
 * popups without passing the factory in. The first two forward to overloads that take the factory
 * as an argument. The third shows the overlay only while the popup is built. It checks the
 * controller's stop token before and after the build, and disposes a popup that is no longer
 * wanted.
 */
using System.Threading.Tasks;
using Core.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Shared
{
    public static class ControllerAwareExtensions
    {
        public static Task<OperationResult<TResult>> Create<TResult, TController>( this TController @this, System.Func<TResult> func, IViewContext viewContext = null )
            where TController : ControllerBase, IOverlayFactoryAware
        {
            return @this.Create( @this.OverlayFactory, func, viewContext );
        }

        public static Task<OperationResult<TResult>> CreateAndShowPopup<TResult, TController>( this TController @this, System.Func<Popup<TResult>> func, IViewContext viewContext = null,
            IShowingBehaviour showingBehaviour = null )
            where TController : ControllerBase, IOverlayFactoryAware
        {
            return @this.CreateAndShowPopup( @this.OverlayFactory, func, viewContext, showingBehaviour );
        }

        public static async Task<OperationResult<TResult>> CreateAndShowPopup<TResult, TController, TScene>( this TController @this,
            System.Func<IContentViewWithResult<TResult, TScene>> func, IViewContext viewContext = null )
            where TController : ControllerBase, IOverlayFactoryAware
            where TScene : AbstractNode
        {
            IViewContext context = viewContext ?? @this.ViewContext;
            if ( @this.StopToken.IsCancellationRequested )
                return new OperationResult<TResult>();

            IContentViewWithResult<TResult, TScene> popup;
            // The overlay is disposed as soon as construction finishes, so it covers only the
            // build step, not the time the popup is on screen.
            using ( @this.OverlayFactory.Show( context ) )
                popup = await TaskUtils.Run( func );

            // If a stop is requested while the popup was being built, the result is a default one,
            // and the popup is disposed here because nothing else will own it.
            if ( @this.StopToken.IsCancellationRequested )
            {
                popup.Dispose();
                return new OperationResult<TResult>();
            }

            return await context.CreateAndShowPopup( () => popup, @this.StopToken );
        }
    }
}
