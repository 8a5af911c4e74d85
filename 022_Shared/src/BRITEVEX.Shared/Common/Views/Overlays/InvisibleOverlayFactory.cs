/*
 * Blocks touch input on a view without showing anything. Show adds a touch-swallowing child to the
 * view and registers a no-op cancel handler on the navigation stack. It returns a handle whose
 * disposal undoes both on the game thread.
 */
using System;
using Evtero;
using Evtero.Scene;
using Evtero.Src.Utils;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views.Overlays;
using SYDENOR.Common.UI.Controls;

namespace BRITEVEX.Shared.Common.Views.Overlays
{
    public class InvisibleOverlayFactory : IOverlayFactory
    {
        private readonly Game _game;
        private readonly NavigationStack _navigationStack;

        public InvisibleOverlayFactory(Game game, NavigationStack navigationStack)
        {
            _game = game;
            _navigationStack = navigationStack;
        }
        
        /// <summary>
        /// Must be called on the expected thread, as Guard.EnsureThread checks. Each call creates
        /// its own hook and handler, so overlapping calls stack independently.
        /// </summary>
        public IDisposable Show(IViewContext viewContext)
        {
            Guard.EnsureThread();
            
            // The handler does nothing when cancelled. It only keeps an entry on the navigation
            // stack for as long as the overlay is shown.
            var cancelHandler = new ActionCancellable(() => { });
            _navigationStack.Register(cancelHandler);
            
            var touchHook = new FadeSceneObject(_game, null, 0);
            touchHook.Model.CalculateWorldParams(viewContext.View.Model);
            // Accepts every touch the hook receives, so views under it in the same parent do not
            // react while the overlay is shown.
            touchHook.TouchEvent += (o, @event) => @event.Accept();
            viewContext.View.AddChild(touchHook);

            return new DisposableSource(() =>
            {
                // touchHook->dispose->view->dispose->draw->bug
                // so we delay dispose until next frame
                ContextMarshaller.Marshal(_game.Platform.GameThreadEnvironment, () =>
                {
                    // The hook is detached with DontDispose, so removing it does not dispose it.
                    viewContext.View.RemoveChild(touchHook, ComponentRemoveMode.DontDispose);
                    _navigationStack.Unregister(cancelHandler);
                });
            });
        }
    }
}
