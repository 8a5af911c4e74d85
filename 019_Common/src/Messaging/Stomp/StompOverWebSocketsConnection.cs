using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Messaging.Stomp.Frames;
using Messaging.WebSockets;
using WebSockets;
using XLog;

namespace Messaging.Stomp
{
    /// <summary>
    /// A STOMP 1.2 session over a WebSocket, one frame per WebSocket message. Connect opens the WebSocket, sends
    /// CONNECT, waits for CONNECTED (an ERROR fails the connect) and subscribes to the connect data's destinations
    /// with the settings' ack mode. Afterwards every frame the server sends is raised as MessageReceived.
    /// Disconnect sends DISCONNECT, waits for its RECEIPT (at most the response timeout) and closes the WebSocket.
    /// </summary>
    public class StompOverWebSocketsConnection : IStompOverWebSocketsConnection, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(StompOverWebSocketsConnection));

        private readonly IWebSocketConnection _webSocket;
        private readonly IStompSettings _settings;
        private readonly ConcurrentDictionary<string, TaskCompletionSource<bool>> _receipts =
            new ConcurrentDictionary<string, TaskCompletionSource<bool>>();
        private TaskCompletionSource<StompFrame> _connecting;
        private volatile bool _sessionOpen;
        private int _nextId;

        public StompOverWebSocketsConnection(IWebSocketConnection webSocket, IStompSettings settings)
        {
            _webSocket = webSocket;
            _settings = settings;
            _webSocket.MessageReceived += OnWebSocketMessage;
            _webSocket.Disconnected += OnWebSocketDisconnected;
        }

        public event Action<MessagingDisconnectedEventArgs> Disconnected = delegate { };

        public event Action<StompMessage> MessageReceived = delegate { };

        public bool IsConnected => _sessionOpen && _webSocket.IsConnected;

        public async Task Connect(StompConnectData<WebSocketConnectData> connectData, CancellationToken cancellationToken)
        {
            if (connectData == null)
                throw new ArgumentNullException(nameof(connectData));

            var connecting = new TaskCompletionSource<StompFrame>(TaskCreationOptions.RunContinuationsAsynchronously);
            _connecting = connecting;
            await _webSocket.Connect(connectData.TransportConnectData, cancellationToken);
            await _webSocket.Send(StompFrame.Connect(connectData.Host, connectData.Headers).Serialize(), cancellationToken);

            var answer = await WithTimeout(connecting.Task, cancellationToken);
            _connecting = null;
            if (answer == null)
            {
                await _webSocket.Disconnect(new WebSocketDisconnectData("no CONNECTED answer"), CancellationToken.None);
                throw new MessagingException("The STOMP server didn't answer CONNECT in " + _settings.ResponseTimeout);
            }
            var error = answer as StompErrorFrame;
            if (error != null)
            {
                await _webSocket.Disconnect(new WebSocketDisconnectData("STOMP connect refused"), CancellationToken.None);
                throw new MessagingException("The STOMP server refused CONNECT: " + error.Message + " " + error.Body);
            }

            _sessionOpen = true;
            foreach (var destination in connectData.Destinations)
            {
                var id = "sub-" + Interlocked.Increment(ref _nextId);
                await _webSocket.Send(StompFrame.Subscribe(id, destination, _settings.AcknowledgeMode).Serialize(), cancellationToken);
            }
        }

        public async Task Disconnect(StompDisconnectData<WebSocketDisconnectData> disconnectData, CancellationToken cancellationToken)
        {
            if (_sessionOpen && _webSocket.IsConnected)
            {
                var receiptId = "disconnect-" + Interlocked.Increment(ref _nextId);
                var receipt = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                _receipts[receiptId] = receipt;
                try
                {
                    await _webSocket.Send(StompFrame.Disconnect(receiptId).Serialize(), cancellationToken);
                    if (!await WithTimeout(receipt.Task, cancellationToken))
                        Log.Warn("No RECEIPT for DISCONNECT; closing the WebSocket anyway");
                }
                catch (MessagingException e)
                {
                    Log.Warn("Sending DISCONNECT failed", e);
                }
                finally
                {
                    _receipts.TryRemove(receiptId, out _);
                }
            }
            _sessionOpen = false;
            await _webSocket.Disconnect(disconnectData == null ? null : disconnectData.TransportDisconnectData, cancellationToken);
        }

        public Task Send(StompFrame frame, CancellationToken cancellationToken)
        {
            if (!_sessionOpen)
                throw new MessagingException("The STOMP session is not open");
            return _webSocket.Send(frame.Serialize(), cancellationToken);
        }

        public void Dispose()
        {
            _webSocket.MessageReceived -= OnWebSocketMessage;
            _webSocket.Disconnected -= OnWebSocketDisconnected;
        }

        private void OnWebSocketMessage(WebSocketMessage message)
        {
            if (!message.IsTextMessage)
                return;

            StompFrame frame;
            try
            {
                frame = StompFrame.Parse(message.TextPayload);
            }
            catch (FormatException e)
            {
                Log.Warn("Unreadable STOMP frame", e);
                return;
            }
            if (frame == null)
                return;

            var connecting = _connecting;
            if (connecting != null && (frame is StompConnectedFrame || frame is StompErrorFrame))
            {
                connecting.TrySetResult(frame);
                return;
            }

            var receipt = frame as StompReceiptFrame;
            if (receipt != null && receipt.ReceiptId != null && _receipts.TryGetValue(receipt.ReceiptId, out var pending))
                pending.TrySetResult(true);

            MessageReceived(new StompMessage(frame));
        }

        private void OnWebSocketDisconnected(MessagingDisconnectedEventArgs args)
        {
            _sessionOpen = false;
            _connecting?.TrySetException(new MessagingException("The WebSocket closed before CONNECTED: " + args));
            foreach (var receipt in _receipts.Values)
                receipt.TrySetResult(false);
            Disconnected(args);
        }

        /// <summary>The task's result, or the default when the response timeout passes first.</summary>
        private async Task<T> WithTimeout<T>(Task<T> task, CancellationToken cancellationToken)
        {
            var timeout = Task.Delay(_settings.ResponseTimeout, cancellationToken);
            if (await Task.WhenAny(task, timeout) == task)
                return await task;
            cancellationToken.ThrowIfCancellationRequested();
            return default(T);
        }
    }
}
