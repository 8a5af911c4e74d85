/*
 * Gives a slider access to its state machine.
 */
using Evtero.Fsm;

namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts
{
    public interface ISliderResource
    {
        StateMachine StateMachine { get; }
    }
}
