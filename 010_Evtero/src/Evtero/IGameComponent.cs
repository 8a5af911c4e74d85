namespace Evtero
{
    /// <summary>A component of the game as the layouts and components that look for others by id see it.</summary>
    public interface IGameComponent
    {
        FastString Id { get; }
    }
}
