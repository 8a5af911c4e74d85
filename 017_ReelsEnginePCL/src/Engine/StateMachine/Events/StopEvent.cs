/*
 * Empty event that GameStateMachine.DoStop posts to its state machine.
 */
namespace ReelsEngine.BaseGame.StateMachine.Events
{
    using Evtero.Events;

    public class StopEvent : Event
    {
    }
}
