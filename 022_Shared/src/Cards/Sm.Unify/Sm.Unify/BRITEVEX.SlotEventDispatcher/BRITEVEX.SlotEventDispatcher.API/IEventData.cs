namespace BRITEVEX.SlotEventDispatcher
{
    /// <summary>The data a <see cref="SimpleEventWithId"/> carries (bool, int, string, tuple... event data).</summary>
    public interface IEventData
    {
    }
}
