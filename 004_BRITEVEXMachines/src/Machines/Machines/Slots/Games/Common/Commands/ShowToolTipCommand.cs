/*
 * Shows a tooltip through its state machine and closes it when the show state's enter action
 * finishes or when a touch lands outside the allowed areas. Execute makes a new token, attaches
 * both handlers and posts the show event. Whichever handler fires first calls CloseToolTip, which
 * detaches both handlers and posts the hide event.
 */
using SYDENOR.Common;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using Evtero;
using Evtero.Events.Filters;
using Evtero.Scene.V3;
using Evtero.Ext;
using Evtero.Actions;
using Evtero.Fsm;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    /// <summary>
    /// The caller holds this same object, so its State becomes Closed when the tooltip closes
    /// later.
    /// </summary>
    public class ToolTipToken
    {
        public ToolTipState State;
    }

    public class ShowToolTipCommand : ICommandWithResult<ToolTipToken>
    {
        private readonly ControlNode _toolTip;
        private readonly ContainerNode _eventFiltersSource;
        private readonly string _showStateName;
        private readonly string _hideStateName;

        /// <summary>
        /// Created once for each command from the tooltip's game. It sits in the container's event
        /// filters only while the tooltip is shown.
        /// </summary>
        private readonly RectangularTouchFilter _touchFilter;
        /// <summary>
        /// Kept so that the handler can later be removed from the same enter action.
        /// </summary>
        private AbstractState _showState;

        public ToolTipToken Result { get; private set; }

        public ShowToolTipCommand(ControlNode toolTip, ContainerNode eventFiltersSource, 
            string showStateName,
            string hideStateName)
        {
            _toolTip = toolTip;
            _eventFiltersSource = eventFiltersSource;
            _showStateName = showStateName;
            _hideStateName = hideStateName;
            _touchFilter = new RectangularTouchFilter(_toolTip.Game);
        }

        public void Execute()
        {
			Result = new ToolTipToken ();
            SubscribeOnTouchOutside();
            SubscribeOnShowStateDone();
            _toolTip.PostStateMachineEvent(_showStateName);
            Result.State = ToolTipState.Shown;
        }

        private void CloseToolTip()
        {
            // Detaching both handlers means the other close trigger no longer fires, so the hide
            // event is posted once.
            UnsubscribeOnShowStateDone();
            UnsubscribeOnTouchOutside();
            _toolTip.PostStateMachineEvent(_hideStateName);
            Result.State = ToolTipState.Closed;
        }

        private void OnTouchOutside()
        {
            CloseToolTip();
        }

        private void OnShowActionDone()
        {
            CloseToolTip();
        }

        private void UnsubscribeOnShowStateDone()
        {
            _showState.EnterAction.Done -= OnShowActionDone;
        }

        private void SubscribeOnTouchOutside()
        {
            _touchFilter.TouchOutsideAllowedAreas += OnTouchOutside;
            _eventFiltersSource.EventFilters.Add(_touchFilter);
        }

        private void SubscribeOnShowStateDone()
        {
            _showState = _toolTip.StateMachine.FindStateById(_showStateName);
            _showState.EnterAction.Done += OnShowActionDone;
        }

        private void UnsubscribeOnTouchOutside()
        {
            _touchFilter.TouchOutsideAllowedAreas -= OnTouchOutside;
            _eventFiltersSource.EventFilters.Remove(_touchFilter);
        }
    }
}
