using System.Threading.Tasks;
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
    }
}
