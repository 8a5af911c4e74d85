using System.Threading;
using System.Threading.Tasks;
using Messaging.Stomp.Frames;
using XLog;

namespace Messaging.Stomp
{
    /// <summary>Sends the ACK frame of a received MESSAGE (its ack header's id) on the STOMP connection.</summary>
    public sealed class StompAcknowledger : IStompAcknowledger
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(StompAcknowledger));

        private readonly IStompOverWebSocketsConnection _connection;
        private readonly IMessageLifecycleListener _lifecycleListener;

        public StompAcknowledger(IStompOverWebSocketsConnection connection, IMessageLifecycleListener lifecycleListener = null)
        {
            _connection = connection;
            _lifecycleListener = lifecycleListener;
        }

        public async Task<bool> Acknowledge(StompMessageFrame frame, CancellationToken cancellationToken)
        {
            var id = frame.Ack ?? frame.MessageId;
            var sent = false;
            try
            {
                await _connection.Send(StompFrame.Ack(id), cancellationToken);
                sent = true;
            }
            catch (MessagingException e)
            {
                Log.Warn("Couldn't acknowledge STOMP message " + id, e);
            }
            _lifecycleListener?.OnMessageAcknowledgeAttempt(id, sent);
            return sent;
        }
    }
}
