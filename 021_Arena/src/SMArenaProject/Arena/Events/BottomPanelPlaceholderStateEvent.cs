/*
 * Event that reports a change of scoreboard placeholder state. It carries both the previous state
 * and the current state, so handlers can compare the two instead of seeing only the result.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Arena.Panels.UI;

namespace BRITEVEX.Arena.Arena.Events
{
    public class BottomPanelPlaceHolderStateEvent : IEvent
    {
        public readonly ScoreboardPlaceholderState PreviousState;

        public readonly ScoreboardPlaceholderState CurrentState;

        public BottomPanelPlaceHolderStateEvent(ScoreboardPlaceholderState previousState, ScoreboardPlaceholderState currentState)
        {
            PreviousState = previousState;

            CurrentState = currentState;
        }
    }
}
