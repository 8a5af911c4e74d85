/*
 * Base class for bottom-panel icon controllers, handling clicks according to the scoreboard
 * placeholder state. It records the latest state from BottomPanelPlaceHolderStateEvent. Each click
 * logs an analytics event. If the placeholder is shown, the click asks for it to close and defers
 * the icon action until a Hidden state arrives. If the placeholder is already hidden, the action
 * runs at once. Subclasses override DoIconAction and announce availability through the bubbling
 * dispatch helpers.
 */
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Arena.Events;
using BRITEVEX.Arena.Panels.Bottom.Events;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.Arena.UiConfigurations.Settings;
using Core.Controllers.Infra.Events;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public abstract class BottomIconControllerBase : ControllerBase
    {
        private readonly FeatureIcon _featureIcon;
        private readonly RenvatraAnalytics _analytics;
        private bool _doActionAfterHide;
        /// <summary>
        /// Holds the last state received. Before any event arrives it has the enum's default value.
        /// </summary>
        private ScoreboardPlaceholderState _currentState;

        protected BottomIconControllerBase(FeatureIcon featureIcon, RenvatraAnalytics analytics)
        {
            _featureIcon = featureIcon;
            _analytics = analytics;
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is BottomPanelPlaceHolderStateEvent stateEvent)
            {
                UpdateScoreboardState(stateEvent.CurrentState);
                return false;
            }

            return base.HandleEvent(e);
        }
        
        public void UpdateScoreboardState(ScoreboardPlaceholderState state)
        {
            _currentState = state;
            
            // A deferred action runs once, on the first Hidden state received while the controller
            // is alive, and then the flag is cleared.
            if (IsControllerAlive && state == ScoreboardPlaceholderState.Hidden && _doActionAfterHide)
            {
                DoIconAction();
                _doActionAfterHide = false;
            }
        }

        protected void OnIconClick()
        {
            // The "D" format logs the icon's numeric enum value rather than its name.
            _analytics.LogEvent(ES.BottomPanelIconClickedEvent(_featureIcon.ToString("D")));
            
            // A click in any state other than Shown or Hidden only logs the analytics event and
            // runs no action.
            if (_currentState == ScoreboardPlaceholderState.Shown)
            {
                DispatchBubblingEvent(new CloseBottomPanelPlaceholderEvent());
                _doActionAfterHide = true;
            }
            else if (_currentState == ScoreboardPlaceholderState.Hidden)
            {
                DoIconAction();
            }
        }

        protected virtual void DoIconAction()
        {
        }

        protected void DispatchFeatureAvailable(BottomIconControllerBase controller, AbstractNode icon)
        {
            DispatchBubblingEvent(new FeatureAvailableEvent(controller, icon));
        }
        
        protected void DispatchFeatureNotAvailable(BottomIconControllerBase controller)
        {
            DispatchBubblingEvent(new FeatureNotAvailableEvent(controller));
        }
    }
}
