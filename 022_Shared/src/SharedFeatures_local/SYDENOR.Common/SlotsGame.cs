/*
 * Base game class that records its creation time, drives the default game timer from frame pulses,
 * owns a navigation stack, and passes translated touch gestures to the abstract OnTranslated.
 * InitializeTouches must run before SubscribeOnTouches, which uses the translator without a null
 * check. Pausing detaches the handler and resuming reattaches it. Each frame is cleared to black
 * before base rendering.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Platform;
using SYDENOR.Common.Navigation;

namespace SYDENOR.Common
{
    public abstract class SlotsGame : GameV3
    {
        protected abstract void OnTranslated(Event @event);

        public readonly DateTime GameCreateTime;
        /// <summary>
        /// Tracks whether OnTranslated is attached to Translated, so pause and resume add or remove
        /// it at most once.
        /// </summary>
        private bool _subscribed;
        private GesturesTranslator _touchTranslator;

        public readonly INavigationStack NavigationStack;

        protected SlotsGame(IPlatform platform) : base(platform)
        {
            GameCreateTime = DateTime.Now;
            GameTimer.DefaultPulser = FramePulse;
            NavigationStack = new NavigationStack();
        }

        public GesturesTranslator TouchTranslator => _touchTranslator;

        public void InitializeTouches()
        {
            // Built from the default projection planes and the rasterizer viewport.
            _touchTranslator = new GesturesTranslator(Platform.TouchPanel, RenderSupport.DefaultProjectionState.Description.Planes,
                RenderSupport.DefaultRasterizerContext.ViewPort);
        }

        protected void SubscribeOnTouches()
        {
            _touchTranslator.GesturesGroup.LongTap.Retain();
            _touchTranslator.GesturesGroup.Swipe.Retain();
            _touchTranslator.GesturesGroup.Tap.Retain();
            _subscribed = true;
            _touchTranslator.Translated += OnTranslated;
        }

        protected override void OnPause()
        {
            // The null check lets a pause arrive before InitializeTouches has run.
            if (_touchTranslator != null && _subscribed)
            {
                _subscribed = false;
                _touchTranslator.Translated -= OnTranslated;
            }
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_touchTranslator != null && !_subscribed)
            {
                _subscribed = true;
                _touchTranslator.Translated += OnTranslated;
            }
        }

        protected override void OnRenderFrame(RenderContext renderSupport)
        {
            RenderContext.DeviceContext.Clear(ClearPlane.Color | ClearPlane.Depth | ClearPlane.Stencil,
                Color.Black, 0, 0);
            base.OnRenderFrame(renderSupport);
        }

        protected override void Dispose(bool disposing)
        {
            // The translator is released only when disposing is true.
            if (disposing) _touchTranslator.DisposeIfNotNull();
            base.Dispose(disposing);
        }
    }
}
