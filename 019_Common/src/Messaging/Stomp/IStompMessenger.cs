/*
 * Raw messenger specialised to carry STOMP messages, adding no members of its own.
 */
namespace Messaging.Stomp
{
    public interface IStompMessenger : IRawMessenger<StompMessage>
    {
    }
}
