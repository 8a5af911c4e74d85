/*
 * Empty event that GameStateMachine.ToBonus posts to its state machine.
 */
namespace ReelsEngine.BaseGame.StateMachine.Events
{
    using Evtero.Events;

    internal class BonusEvent : Event
    {
    }
}
