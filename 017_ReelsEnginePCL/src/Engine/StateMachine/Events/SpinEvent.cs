/*
 * Empty event that GameStateMachine.DoSpin posts to its state machine.
 */
namespace ReelsEngine.BaseGame.StateMachine.Events
{
    using Evtero.Events;

    public class SpinEvent : Event
    {
    }
}
