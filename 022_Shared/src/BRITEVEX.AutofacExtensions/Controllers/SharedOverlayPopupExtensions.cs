/*
 * Lets controllers show content-view popups using an overlay factory of the BRITEVEX.Shared type.
 * It does so by wrapping that factory in an adapter for the SYDENOR factory interface that the
 * underlying CreateAndShowPopup takes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    public static class SharedOverlayPopupExtensions
    {
        public static Task<OperationResult<T>> CreateAndShowPopup<T, TScene>(this IControllerBase @this,
            BRITEVEX.Shared.Common.Views.Overlays.IOverlayFactory overlayFactory,
            Func<IContentViewWithResult<T, TScene>> func,
            IViewContext viewContext = null, IShowingBehavior<AbstractNode> showingBehavior = null,
            CancellationToken cancellationToken = new CancellationToken())
            where TScene : AbstractNode
        {
            return @this.CreateAndShowPopup(new SharedOverlayFactory(overlayFactory), func, viewContext, showingBehavior,
                cancellationToken);
        }

        /// <summary>
        /// Adapter that forwards each Show call to the wrapped shared factory.
        /// </summary>
        private sealed class SharedOverlayFactory : SYDENOR.Common.View.IOverlayFactory
        {
            private readonly BRITEVEX.Shared.Common.Views.Overlays.IOverlayFactory _overlayFactory;

            public SharedOverlayFactory(BRITEVEX.Shared.Common.Views.Overlays.IOverlayFactory overlayFactory)
            {
                _overlayFactory = overlayFactory;
            }

            public IDisposable Show(IViewContext viewContext)
            {
                // A null wrapped factory shows nothing and returns null instead of a disposable,
                // so there is no overlay handle to dispose.
                return _overlayFactory == null ? null : _overlayFactory.Show(viewContext);
            }
        }
    }
}
