using Evtero.Fsm;

namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts
{
    /// <summary>
    /// The scene resource of a slider: the state machine whose states play its animation.
    /// </summary>
    public interface ISliderResource
    {
        StateMachine StateMachine { get; }
    }
}
