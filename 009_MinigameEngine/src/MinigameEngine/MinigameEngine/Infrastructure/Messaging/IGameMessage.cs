namespace MinigameEngine.Infrastructure.Messaging
{
    ///<summary>
    /// HIGH LEVEL MESSAGE CLASS.
    ///</summary>
    public interface IGameMessage
    {
        bool IsShare { get; }

        SelectionEventArgs SelectionArgs { get; }

        IRoundMessage RoundMessage { get; }

        bool IsEnded { get; }
    }
}
