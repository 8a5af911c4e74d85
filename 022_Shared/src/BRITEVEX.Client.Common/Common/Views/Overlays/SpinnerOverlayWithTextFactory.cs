/*
 * Produces a blocking overlay around one spinner instance that is created in the constructor and
 * reused for every Show call. Show puts the centred spinner inside a fade layer that swallows
 * touches and adds the layer to the given view. It also registers a do-nothing cancellable on the
 * navigation stack and fades the layer in. The returned disposable undoes these steps on the game
 * thread. WithText changes the label of the shared spinner, so it affects every overlay shown
 * afterwards.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Src.Utils;
using SYDENOR.Common;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;

namespace BRITEVEX.Shared.Common.Views.Overlays
{
    public class SpinnerOverlayWithTextFactory : IOverlayFactory
    {
        private readonly SpinnerOverlayWithText _spinnerOverlay;
        private readonly Game _game;
        private readonly NavigationStack _navigationStack;
        /// <summary>
        /// Captured once in the constructor, so later changes to the screen's coordinate system do
        /// not move the spinner.
        /// </summary>
        private Rectangle _coordinateSystem;

        public SpinnerOverlayWithTextFactory( Game game, UIFactory uiFactory, NavigationStack navigationStack, ScreenController screenController )
        {
            _game = game;
            _navigationStack = navigationStack;
            _coordinateSystem = screenController.GameCoordinateSystem;
            _spinnerOverlay = uiFactory.CreateAndInitialize<SpinnerOverlayWithText>();
        }

        public SpinnerOverlayWithTextFactory WithText( string text )
        {
            _spinnerOverlay.WithText( text );

            return this;
        }

        public IDisposable Show( IViewContext viewContext )
        {
            Guard.EnsureThread( Guard.ThreadType.UI );
            // The cancellable's action is empty, so cancelling through the navigation stack while
            // the overlay is up has no effect; it is unregistered again on dispose.
            var cancelHandler = new ActionCancellable( () => { } );
            _navigationStack.Register( cancelHandler );
            var touchHook = new FadeSceneObject( _game, null, 0 );
            touchHook.Model.CalculateWorldParams( viewContext.View );
            // Every touch on the layer is accepted, so input is consumed here while the overlay is
            // shown.
            touchHook.TouchEvent += ( o, @event ) => @event.Accept();
            // Centres the spinner. For example, Left 0, Width 1280, Top 0 and Height 720 give the
            // position (640, 360).
            _spinnerOverlay.Model.Position = new Vector2D( _coordinateSystem.Left + _coordinateSystem.Width / 2, _coordinateSystem.Top + _coordinateSystem.Height / 2 );
            _spinnerOverlay.CollectParallelAction( "show" ).Begin();
            touchHook.AddChild( _spinnerOverlay );
            viewContext.View.AddChild( touchHook );
            var animator = new Animator( touchHook.FramePulse );
            // Driven by the layer's frame pulse, this moves Fade linearly from 0 to 0.8 over 500
            // animator time units.
            animator.LinearInterpolation( 500, 0f, 0.8f, v => touchHook.Fade = v );

            return new DisposableSource( () =>
            {
                // Dispose can be called from any thread, so removal of the layer, the animator and
                // the cancellable is marshalled onto the game thread.
                _game.Platform.GameThreadEnvironment.Marshal( () =>
                {
                    viewContext.View.RemoveChild( touchHook );
                    animator.Dispose();
                    _navigationStack.Unregister( cancelHandler );
                } );
            } );
        }
    }
}
