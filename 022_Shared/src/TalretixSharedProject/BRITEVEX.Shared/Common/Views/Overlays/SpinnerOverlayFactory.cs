/*
 * Shows a spinner overlay that blocks touches on a view. Spinner instances come from a pool
 * created through UIFactory. Disposing a Show handle does not tear the overlay down immediately.
 * It queues an OverlayItem in _disposeList and schedules a game-thread pass that removes every
 * queued hook, returns its spinner to the pool and unregisters it from the navigation stack. If
 * Show is called while items are still queued, it reuses the first queued item instead of building
 * a new one. That pulls the item out of the list before cleanup reaches it and moves its hook onto
 * the new view.
 */
using System;
using System.Collections.Generic;
using Core.Utils;
using Evtero;
using Evtero.Ext.Utils;
using Evtero.Scene;
using Evtero.Src.Utils;
using SYDENOR.Common;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Logging;
using SYDENOR.Common.UI.Controls;
using XLog;

namespace BRITEVEX.Shared.Common.Views.Overlays
{
    public class SpinnerOverlayFactory : IDisposable, IOverlayFactory
    {
        private static Logger Log = LogManager.Default.GetLogger("OverlayFactory");
        
        private readonly Game _game;
        private readonly NavigationStack _navigationStack;
        private readonly Rectangle _coordinateSystem;
        /// <summary>
        /// The pool creates spinners with uiFactory.CreateAndInitialize, and the cleanup pass
        /// returns them here.
        /// </summary>
        private readonly ObjectPool<SpinnerOverlay> _pool;
        
        /// <summary>
        /// Holds the items whose handles were disposed but not yet cleaned up. It is read and
        /// changed only from Show and the marshalled cleanup, so access is expected on the game
        /// thread.
        /// </summary>
        private readonly List<OverlayItem> _disposeList;

        public SpinnerOverlayFactory(
            Game game,
            UIFactory uiFactory, 
            NavigationStack navigationStack, 
            ScreenController screenController
        ) {
            _game = game;
            _navigationStack = navigationStack;
            _coordinateSystem = screenController.GameCoordinateSystem;
            _pool = new ObjectPool<SpinnerOverlay>(uiFactory.CreateAndInitialize<SpinnerOverlay>);
            _disposeList = new List<OverlayItem>();
        }

        /// <summary>
        /// Only the pool is disposed. Items still waiting in _disposeList are left as they are.
        /// </summary>
        public void Dispose()
        {
            _pool.Dispose();
        }

        public IDisposable Show(IViewContext viewContext)
        {
            Guard.EnsureThread();
            Log.Trace(LogCategory.UiEngine, "Show overlay");
            
            // Create process
            if (_disposeList.Count == 0)
            {
                var overlay = _pool.TakeOne();
                // Centers the spinner in the game coordinate system. For example, Left 0 and Width
                // 1024 give x = 512.
                overlay.Model.Position = new Vector2D(
                    _coordinateSystem.Left + _coordinateSystem.Width / 2, 
                    _coordinateSystem.Top + _coordinateSystem.Height / 2
                );
                
                overlay.CollectParallelAction("show").Begin();
                // The spinner itself is registered on the navigation stack and is unregistered by
                // the same instance in cleanup.
                _navigationStack.Register(overlay);
                
                var touchHook = new FadeSceneObject(overlay.Game, overlay.ContentManager);
                touchHook.Model.CalculateWorldParams(viewContext.View);
                touchHook.TouchEvent += (o, @event) => @event.Accept();
                // The container makes the spinner a child of the touch hook. Attaching the hook to
                // the view therefore shows both.
                touchHook.AddChild(new SpinnerContainer(overlay));
                viewContext.View.AddChild(touchHook);
                
                // The animator runs on the hook's frame pulse and drives its Fade value. It is
                // stored with the item so that cleanup can dispose it.
                var animator = new Animator(touchHook.FramePulse);
                animator.LinearInterpolation(500f, 0f, 0.8f, (v) => { touchHook.Fade = v; } );
                
                return new DisposableSource(() =>
                {
                    // touchHook->dispose->view->dispose->draw->bug
                    // so we delay dispose until next frame
                    _disposeList.Add(new OverlayItem(viewContext, touchHook, overlay, animator));
                    
                    // Each disposed handle schedules its own pass. The first pass to run handles
                    // and clears every queued item, so later passes find an empty list and do
                    // nothing.
                    ContextMarshaller.MarshalAsync(_game.Platform.GameThreadEnvironment, () =>
                    {
                        foreach (var item in _disposeList)
                        {
                            if (item.Animator != null)
                                item.Animator.Dispose();
                            item.ViewContext.View.RemoveChild(item.TouchHook, ComponentRemoveMode.DontDispose);
                            _pool.Return(item.Overlay);
                            _navigationStack.Unregister(item.Overlay);
                        }
                        
                        _disposeList.Clear();
                        Log.Trace(LogCategory.UiEngine, "Hide overlay");
                    });
                });
            }
            
            // Reuse process
            var reuseItem = _disposeList[0];
            _disposeList.RemoveAt(0);
            var reuseTouchHook = reuseItem.TouchHook;
            var reuseOverlay = reuseItem.Overlay;
            var reuseAnimator = reuseItem.Animator;

            // The hook is moved from its previous view to the new one without being disposed. The
            // spinner stays registered on the navigation stack, the "show" action is not started
            // again, and the existing animator keeps running.
            reuseItem.ViewContext.View.RemoveChild(reuseTouchHook, ComponentRemoveMode.DontDispose);
            viewContext.View.AddChild(reuseTouchHook);
            
            return new DisposableSource(() =>
            {
                // touchHook->dispose->view->dispose->draw->bug
                // so we delay dispose until next frame
                _disposeList.Add(new OverlayItem(viewContext, reuseTouchHook, reuseOverlay, reuseAnimator));
                
                ContextMarshaller.MarshalAsync(_game.Platform.GameThreadEnvironment, () =>
                {
                    foreach (var item in _disposeList)
                    {
                        if (item.Animator != null)
                            item.Animator.Dispose();
                        item.ViewContext.View.RemoveChild(item.TouchHook, ComponentRemoveMode.DontDispose);
                        _pool.Return(item.Overlay);
                        _navigationStack.Unregister(item.Overlay);
                    }
                    
                    _disposeList.Clear();
                    Log.Trace(LogCategory.UiEngine, "Hide overlay");
                });
            });
        }

        /// <summary>
        /// Holds everything needed to undo one Show: the view the hook is attached to, the hook,
        /// the pooled spinner and the animator.
        /// </summary>
        class OverlayItem
        {
            public readonly IViewContext ViewContext;
            public readonly FadeSceneObject TouchHook;
            public readonly SpinnerOverlay Overlay;
            public readonly Animator Animator;

            public OverlayItem(IViewContext viewContext, FadeSceneObject touchHook, SpinnerOverlay overlay, Animator animator)
            {
                ViewContext = viewContext;
                TouchHook = touchHook;
                Overlay = overlay;
                Animator = animator;
            }
        }

        /// <summary>
        /// Wraps the spinner so it can sit under the touch hook. Disposing the container disposes
        /// the spinner, but hooks are always removed with DontDispose, so normal hiding never
        /// reaches this.
        /// </summary>
        private class SpinnerContainer : SceneObject
        {
            private readonly SpinnerOverlay _overlay;

            public SpinnerContainer(SpinnerOverlay overlay) : base(overlay.Game, overlay.ContentManager)
            {
                _overlay = overlay;
                AddChild(overlay);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    RemoveChild(_overlay, ComponentRemoveMode.Dispose);
                }
                
                base.Dispose(disposing);
            }
        }
    }
}
