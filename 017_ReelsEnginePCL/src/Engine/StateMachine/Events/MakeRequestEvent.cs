/*
 * Parameterless event with one shared Default instance that callers can reuse.
 */
namespace ReelsEngine.BaseGame.StateMachine.Events
{
    using Evtero.Events;

    public class MakeRequestEvent : Event
    {
        public static readonly MakeRequestEvent Default = new MakeRequestEvent();
    }
}
