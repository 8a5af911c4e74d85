using System;
using System.Threading;
using Messaging.Stomp.Frames;
using XLog;

namespace Messaging.Stomp
{
    /// <summary>
    /// Hands each frame the STOMP connection receives to the listeners. A MESSAGE that asks for acknowledgement
    /// (it has an ack header) is acknowledged once a listener has taken it.
    /// </summary>
    public sealed class StompOverWebSocketsMessenger : RawMessenger<StompMessage>, IStompMessenger, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(StompOverWebSocketsMessenger));

        private readonly IStompOverWebSocketsConnection _connection;
        private readonly IStompAcknowledger _acknowledger;

        public StompOverWebSocketsMessenger(IStompOverWebSocketsConnection connection, IStompAcknowledger acknowledger)
        {
            _connection = connection;
            _acknowledger = acknowledger;
            _connection.MessageReceived += OnMessageReceived;
        }

        public void Dispose()
        {
            _connection.MessageReceived -= OnMessageReceived;
        }

        private async void OnMessageReceived(StompMessage message)
        {
            try
            {
                var taken = await Deliver(message);
                var frame = message.Frame as StompMessageFrame;
                if (taken && frame != null && frame.Ack != null)
                    await _acknowledger.Acknowledge(frame, CancellationToken.None);
            }
            catch (Exception e)
            {
                Log.Error("A listener failed on a STOMP message", e);
            }
        }
    }
}
