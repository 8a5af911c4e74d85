/*
 * Base for bottom-panel icons that count down to an expiry. It creates a typed view on initialize
 * and reports the feature available on start. Once a subclass calls ActivateIcon, a repeating
 * timer asks the subclass for TimeLeft on each tick. Positive time updates the view's timer; zero
 * or less stops the timer, optionally reports the feature unavailable, and then calls the
 * ActionOnTimerExpired hook.
 */
using Evtero;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using ContentSystem.Scenes;
using SYDENOR.Common.View;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Analytics;
using System;

namespace BRITEVEX.Arena.Panels.Bottom.Icons {
    public abstract class ExpirableFeatureIconControllerBase<T> : BottomIconControllerBase
    where T : WidgetNode, IExpirableFeatureIcon, IDisposableOwner {
        private const float Second = 1000;

        protected T View;

        private readonly IUIFactory _uiFactory;
        private readonly GameTimer _iconTimer;
        /// <summary>
        /// When false, expiry leaves the feature reported as available and only the
        /// ActionOnTimerExpired hook runs.
        /// </summary>
        private readonly bool _dispatchUnavailableFeatureOnExpiration;

        protected abstract TimeSpan TimeLeft();

        protected ExpirableFeatureIconControllerBase(IUIFactory uiFactory, FeatureIcon featureIcon, RenvatraAnalytics analytics, bool dispatchUnavailableFeatureOnExpiration = true)
        : base(featureIcon, analytics) {
            _uiFactory = uiFactory;
            _dispatchUnavailableFeatureOnExpiration = dispatchUnavailableFeatureOnExpiration;
            // Stopped right away, so TimeLeft is first asked for in ActivateIcon.
            _iconTimer = new GameTimer(Second, GameTimer.TimerMode.Repeat);
            _iconTimer.Stop();
        }

        protected override void OnInitialize() {
            View = _uiFactory.CreateAndInitialize<T>();
            _iconTimer.Elapsed += OnTimerTick;
        }

        protected override void OnDispose() {
            _iconTimer.Stop();
            _iconTimer.Elapsed -= OnTimerTick;

            if (View != null) {
                View.Dispose();
            }
        }

        protected override void OnStart() {
            if (IsControllerAlive == false)
                return;
            
            DispatchFeatureAvailable(this, View);
        }

        protected override void OnStop() {
            _iconTimer.Stop();
        }
        
        /// <summary>
        /// Ticks once by hand before starting the timer, so the view shows the remaining time at
        /// once instead of after the first interval.
        /// </summary>
        protected virtual void ActivateIcon() {
            OnTimerTick();
            _iconTimer.Start();

            View.ActivateIcon();
        }

        protected virtual void ActionOnTimerExpired() { }

        private void OnTimerTick() {
            var timeLeft = TimeLeft();
            // Exactly zero ticks counts as expired, the same as a negative span.
            if (timeLeft.Ticks > 0) {
                View.UpdateTimer(timeLeft);
            }
            else {
                _iconTimer.Stop();
                if (_dispatchUnavailableFeatureOnExpiration)                
                    DispatchFeatureNotAvailable(this);                    
                
                ActionOnTimerExpired();
            }
        }
    }
}
