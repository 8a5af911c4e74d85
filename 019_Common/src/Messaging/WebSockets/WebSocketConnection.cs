using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WebSockets;
using XLog;

namespace Messaging.WebSockets
{
    /// <summary>
    /// A WebSocket to the messaging server (System.Net.WebSockets.ClientWebSocket). Once connected it reads the
    /// server's messages until the socket closes and raises MessageReceived for each whole one; when the socket goes
    /// down (closed by either side or broken) Disconnected is raised once.
    /// A failed handshake is thrown as a MessagingException around a WebSocketHandshakeException.
    /// </summary>
    public class WebSocketConnection : IWebSocketConnection, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(WebSocketConnection));
        private const int ReceiveBufferSize = 8 * 1024;

        private readonly object _locker = new object();
        private ClientWebSocket _socket;
        private CancellationTokenSource _receiveCts;

        public event Action<MessagingDisconnectedEventArgs> Disconnected = delegate { };

        public event Action<WebSocketMessage> MessageReceived = delegate { };

        public bool IsConnected
        {
            get
            {
                lock (_locker)
                    return _socket != null && _socket.State == WebSocketState.Open;
            }
        }

        public async Task Connect(WebSocketConnectData connectData, CancellationToken cancellationToken)
        {
            if (connectData == null)
                throw new ArgumentNullException(nameof(connectData));
            if (IsConnected)
                throw new MessagingException("The WebSocket is already connected");

            var socket = new ClientWebSocket();
            socket.Options.CollectHttpResponseDetails = true;
            var requestHeaders = new NameValueCollection();
            foreach (var header in connectData.Headers)
            {
                socket.Options.SetRequestHeader(header.Key, header.Value);
                requestHeaders[header.Key] = header.Value;
            }

            try
            {
                await socket.ConnectAsync(connectData.Uri, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                socket.Dispose();
                throw;
            }
            catch (Exception e)
            {
                var status = socket.HttpStatusCode;
                socket.Dispose();
                var request = new WebSocketRequestInfo(connectData.Uri, requestHeaders);
                var handshake = status == 0
                    ? new WebSocketHandshakeException("WebSocket handshake request failed: " + e.Message,
                        WebSocketHandshakeException.When.RequestSending, request, null, e)
                    : new WebSocketHandshakeException("WebSocket handshake answered " + (int)status,
                        WebSocketHandshakeException.When.ResponseReceived, request, new WebSocketResponseInfo(status), e);
                throw new MessagingException("Couldn't open the WebSocket to " + connectData.Uri, handshake);
            }

            var receiveCts = new CancellationTokenSource();
            lock (_locker)
            {
                _socket = socket;
                _receiveCts = receiveCts;
            }
            _ = Task.Run(() => ReceiveLoop(socket, receiveCts.Token));
        }

        public async Task Disconnect(WebSocketDisconnectData disconnectData, CancellationToken cancellationToken)
        {
            ClientWebSocket socket;
            lock (_locker)
                socket = _socket;
            if (socket == null)
                return;

            if (socket.State == WebSocketState.Open || socket.State == WebSocketState.CloseReceived)
            {
                try
                {
                    var reason = disconnectData == null ? null : disconnectData.Reason;
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, reason, cancellationToken);
                }
                catch (WebSocketException e)
                {
                    Log.Warn("Closing the WebSocket failed", e);
                }
            }
            Close(socket, "disconnected by the client", null);
        }

        public async Task Send(string text, CancellationToken cancellationToken)
        {
            ClientWebSocket socket;
            lock (_locker)
                socket = _socket;
            if (socket == null || socket.State != WebSocketState.Open)
                throw new MessagingException("The WebSocket is not connected");

            var bytes = Encoding.UTF8.GetBytes(text);
            try
            {
                await socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, cancellationToken);
            }
            catch (WebSocketException e)
            {
                throw new MessagingException("Sending on the WebSocket failed", e);
            }
        }

        public void Dispose()
        {
            ClientWebSocket socket;
            lock (_locker)
                socket = _socket;
            if (socket != null)
                Close(socket, "connection disposed", null);
        }

        private async Task ReceiveLoop(ClientWebSocket socket, CancellationToken token)
        {
            var buffer = new byte[ReceiveBufferSize];
            try
            {
                while (!token.IsCancellationRequested)
                {
                    using (var message = new MemoryStream())
                    {
                        WebSocketReceiveResult result;
                        do
                        {
                            result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                            message.Write(buffer, 0, result.Count);
                        } while (!result.EndOfMessage);

                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            Close(socket, "closed by the server: " + result.CloseStatus + " " + result.CloseStatusDescription, null);
                            return;
                        }

                        var received = result.MessageType == WebSocketMessageType.Text
                            ? new WebSocketMessage(Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length))
                            : new WebSocketMessage(message.ToArray());
                        try
                        {
                            MessageReceived(received);
                        }
                        catch (Exception e)
                        {
                            Log.Error("A WebSocket message listener failed", e);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Close(socket, "connection lost", e);
            }
        }

        private void Close(ClientWebSocket socket, string reason, Exception exception)
        {
            CancellationTokenSource receiveCts;
            lock (_locker)
            {
                if (_socket != socket)
                    return;
                _socket = null;
                receiveCts = _receiveCts;
                _receiveCts = null;
            }

            receiveCts.Cancel();
            socket.Abort();
            socket.Dispose();
            Disconnected(new MessagingDisconnectedEventArgs(reason, exception));
        }
    }
}
