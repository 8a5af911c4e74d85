/*
 * Named stages of a messaging connection, from uninitialized through failure and disconnection.
 */
namespace Messaging
{
    public enum MessagingState
    {
        Uninitialized,
        Connecting,
        Connected,
        ConnectionFailed,
        Disconnecting,
        Disconnected,
        TechnicalDisconnection
    }
}
