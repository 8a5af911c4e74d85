using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Messaging;
using Messaging;
using Messaging.Stomp;
using Messaging.Stomp.Frames;
using Messaging.WebSockets;
using Newtonsoft.Json;
using WebSockets;
using Xunit;

namespace Renvatra.Tests.Common
{
    // The messaging transport against a WebSocket server on 127.0.0.1 (HttpListener) speaking STOMP 1.2.
    public class StompOverWebSocketsTests
    {
        private const string Destination = "/user/queue/events";

        private class Settings : IStompSettings
        {
            public string AcknowledgeMode => "client-individual";
            public TimeSpan ResponseTimeout => TimeSpan.FromSeconds(5);
        }

        private static HttpListener StartServer(out Uri uri)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            uri = new Uri("ws://127.0.0.1:" + port + "/messaging");
            return listener;
        }

        private static async Task<string> Receive(WebSocket socket)
        {
            var buffer = new byte[4096];
            var result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
            return result.MessageType == WebSocketMessageType.Close ? null : Encoding.UTF8.GetString(buffer, 0, result.Count);
        }

        private static Task Send(WebSocket socket, string frame) =>
            socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(frame)), WebSocketMessageType.Text, true, CancellationToken.None);

        [Fact]
        public async Task A_message_the_server_sends_reaches_the_messengers_handler_and_is_acknowledged()
        {
            using (var listener = StartServer(out var uri))
            {
                var clientFrames = new List<string>();
                var acknowledged = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                var server = Task.Run(async () =>
                {
                    var context = await listener.GetContextAsync();
                    Assert.Equal("s-42", context.Request.Headers["sessionId"]);
                    var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                    clientFrames.Add(await Receive(socket));
                    await Send(socket, "CONNECTED\nversion:1.2\n\n\0");
                    clientFrames.Add(await Receive(socket));
                    var body = JsonConvert.SerializeObject(new { id = "m1", type = "collectiblesCardsReceived", payload = new { requestId = "r7" } });
                    await Send(socket, "MESSAGE\ndestination:" + Destination + "\nsubscription:sub-1\nmessage-id:m1\nack:a1\n\n" + body + "\0");
                    clientFrames.Add(await Receive(socket));
                    acknowledged.SetResult(true);
                    var disconnect = await Receive(socket);
                    clientFrames.Add(disconnect);
                    var receipt = StompFrame.Parse(disconnect).GetHeader("receipt");
                    await Send(socket, "RECEIPT\nreceipt-id:" + receipt + "\n\n\0");
                    Assert.Null(await Receive(socket));
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "bye", CancellationToken.None);
                });

                var webSocket = new WebSocketConnection();
                var stomp = new StompOverWebSocketsConnection(webSocket, new Settings());
                var rawMessenger = new StompOverWebSocketsMessenger(stomp, new StompAcknowledger(stomp));
                var messenger = new Messenger<StompMessage, JsonPayload>(rawMessenger,
                    new RenvatraJsonConverter<StompMessage>(new RenvatraStompMessagePayloadExtractor()), null, m => m.Frame is StompMessageFrame);
                var received = new TaskCompletionSource<Message<Dictionary<string, string>>>(TaskCreationOptions.RunContinuationsAsynchronously);
                await messenger.Subscribe<Dictionary<string, string>>(m => Task.FromResult(received.TrySetResult(m)), "collectiblesCardsReceived");

                var headers = new Dictionary<string, string> { { "sessionId", "s-42" } };
                await stomp.Connect(new StompConnectData<WebSocketConnectData>(new WebSocketConnectData(uri, headers), "127.0.0.1",
                    null, new[] { Destination }), CancellationToken.None);
                Assert.True(stomp.IsConnected);

                var message = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
                Assert.Equal("m1", message.MessageId);
                Assert.Equal("r7", message.Payload["requestId"]);
                await acknowledged.Task.WaitAsync(TimeSpan.FromSeconds(10));

                var disconnected = new TaskCompletionSource<MessagingDisconnectedEventArgs>();
                stomp.Disconnected += args => disconnected.TrySetResult(args);
                await stomp.Disconnect(new StompDisconnectData<WebSocketDisconnectData>(new WebSocketDisconnectData()), CancellationToken.None);
                await server.WaitAsync(TimeSpan.FromSeconds(10));
                await disconnected.Task.WaitAsync(TimeSpan.FromSeconds(10));
                Assert.False(stomp.IsConnected);

                Assert.StartsWith("CONNECT\n", clientFrames[0]);
                Assert.Contains("accept-version:1.2\n", clientFrames[0]);
                var subscribe = StompFrame.Parse(clientFrames[1]);
                Assert.Equal("SUBSCRIBE", subscribe.Command);
                Assert.Equal(Destination, subscribe.GetHeader("destination"));
                Assert.Equal("client-individual", subscribe.GetHeader("ack"));
                var ack = StompFrame.Parse(clientFrames[2]);
                Assert.Equal("ACK", ack.Command);
                Assert.Equal("a1", ack.GetHeader("id"));
                Assert.Equal("DISCONNECT", StompFrame.Parse(clientFrames[3]).Command);
            }
        }

        [Fact]
        public async Task An_unauthorized_handshake_is_a_fatal_error_carrying_the_session_id()
        {
            using (var listener = StartServer(out var uri))
            {
                var server = Task.Run(async () =>
                {
                    var context = await listener.GetContextAsync();
                    context.Response.StatusCode = 401;
                    context.Response.Close();
                });

                var connection = new WebSocketConnection();
                var error = await Assert.ThrowsAsync<MessagingException>(() => connection.Connect(
                    new WebSocketConnectData(uri, new Dictionary<string, string> { { "sessionId", "s-9" } }), CancellationToken.None));
                await server;

                var handshake = Assert.IsType<WebSocketHandshakeException>(error.InnerException);
                Assert.Equal(WebSocketHandshakeException.When.ResponseReceived, handshake.OccuredOn);
                var result = new RenvatraMessagingErrorCategorizer().Categorize(error);
                Assert.True(result.IsFatal);
                Assert.Equal("s-9", Assert.IsType<MessagingUnauthorizedException>(result.Exception).SessionId);
            }
        }
    }
}
