/*
 * Covers a view with a FadeNode at fade 0.8 for as long as the handle returned by Show stays
 * undisposed. Show runs on the game thread, registers a no-op cancellable with the navigation
 * stack and attaches the node to the context's view. Disposing the handle marshals the node's
 * removal and the unregistration onto the game thread together.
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
    public class FadeOverlayFactory : IOverlayFactory
    {
        private const float Fade = 0.8f;

        private readonly Game _game;
        private readonly INavigationStack _navigationStack;

        public FadeOverlayFactory(Game game, INavigationStack navigationStack)
        {
            _game = game;
            _navigationStack = navigationStack;
        }

        public IDisposable Show(IViewContext viewContext)
        {
            Guard.EnsureThread();

            // The no-op cancellable only gives the navigation stack an entry for this overlay.
            // Unregister must receive this same instance, so the dispose closure captures it.
            var cancelHandler = new ActionCancellable(() => { });
            _navigationStack.Register(cancelHandler);

            var fadeNode = new FadeNode(_game, Fade);
            fadeNode.TransformModel.CalculateWorldParams(viewContext.View.TransformModel);
            viewContext.View.AddChild(fadeNode);

            return new DisposableSource(() =>
            {
                _game.Platform.GameThreadEnvironment.Marshal(() =>
                {
                    fadeNode.RemoveFromParent();
                    _navigationStack.Unregister(cancelHandler);
                });
            });
        }
    }
}
