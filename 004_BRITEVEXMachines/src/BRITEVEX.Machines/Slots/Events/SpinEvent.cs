namespace BRITEVEX.Machines.Slots.Events
{
    /// <summary>
    /// The spin event as the newer machines' transitions name it; it is the reels engine's spin event, so the
    /// machine's spin transitions (idle, free spin, gift spin to the request) take it.
    /// </summary>
    public class SpinEvent : global::ReelsEngine.BaseGame.StateMachine.Events.SpinEvent
    {
    }
}
