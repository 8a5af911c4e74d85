/*
 * Works like FadeOverlayFactory, but its FadeNode has fade 0 instead of 0.8. One Show method
 * serves both IOverlayFactory interfaces. Disposing the returned handle marshals the node's
 * removal and the navigation-stack unregistration onto the game thread.
 */
using System;
using Evtero;
using Evtero.Ext.Scene;
using Evtero.Src.Utils;
using Evtero.Utils;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Extensions;

namespace BRITEVEX.CommonViews.Overlays
{
    public class InvisibleOverlayFactory : IOverlayFactory, BRITEVEX.Shared.Common.Views.Overlays.IOverlayFactory
    {
        private readonly Game _game;
        private readonly INavigationStack _navigationStack;

        public InvisibleOverlayFactory(Game game, INavigationStack navigationStack)
        {
            _game = game;
            _navigationStack = navigationStack;
        }

        public IDisposable Show(IViewContext viewContext)
        {
            Guard.EnsureThread();

            var cancelHandler = new ActionCancellable(() => { });
            _navigationStack.Register(cancelHandler);

            // The node stays on the view for the lifetime of the handle. The dispose closure
            // captures it together with cancelHandler so both can be removed.
            var touchHook = new FadeNode(_game, 0f);
            touchHook.TransformModel.CalculateWorldParams(viewContext.View.TransformModel);
            viewContext.View.AddChild(touchHook);

            return new DisposableSource(() =>
            {
                _game.Platform.GameThreadEnvironment.Marshal(() =>
                {
                    touchHook.RemoveFromParent();
                    _navigationStack.Unregister(cancelHandler);
                });
            });
        }
    }
}
