namespace Messaging.Stomp
{
    /// <summary>The STOMP connection's received frames, handed to its listeners.</summary>
    public interface IStompMessenger : IRawMessenger<StompMessage>
    {
    }
}
