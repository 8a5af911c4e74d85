namespace ReelsEngine.BaseGame.StateMachine.Events
{
    using Evtero.Events;

    /// <summary>
    /// Asks the machine to make the next spin request without a player's spin (a respin goes on by itself): posted
    /// by a transition when it has finished into the request state.
    /// </summary>
    public class MakeRequestEvent : Event
    {
        public static readonly MakeRequestEvent Default = new MakeRequestEvent();
    }
}
