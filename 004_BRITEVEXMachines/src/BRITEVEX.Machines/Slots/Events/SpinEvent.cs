/*
 * Spin event type that reuses the engine's base SpinEvent unchanged.
 */
namespace BRITEVEX.Machines.Slots.Events
{
    public class SpinEvent : global::ReelsEngine.BaseGame.StateMachine.Events.SpinEvent
    {
    }
}
