/*
 * Runs the request conveyor against a real HTTP server in the same process. The constructor picks
 * a free loopback port, starts an HttpListener on it and a background loop that answers each
 * request, then wires a communicator, an API request manager and a conveyor with one repeat step
 * to the same base URL. Each test sends a request through the conveyor and checks either the
 * parsed data or the error code, and Dispose closes the listener, which ends the serving loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Exceptions;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Shared
{
    // A bonus server on 127.0.0.1: "collect" pays 100 coins per level sent; "expired" answers error -705.
    public class RequestConveyorTests : IDisposable
    {
        public class CollectRequest
        {
            public int level;
        }

        public class CollectResponse
        {
            public long coins;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _baseUrl;
        private readonly CommonServerCommunicator _communicator;
        private readonly RequestConveyor _conveyor;

        public RequestConveyorTests()
        {
            // HttpListener prefixes must end with a slash and be added before Start.
            _baseUrl = $"http://127.0.0.1:{FreePort()}/";
            _listener.Prefixes.Add(_baseUrl);
            _listener.Start();
            // The serving loop runs on the thread pool and is not awaited; it returns once the
            // listener stops listening or fails to accept.
            Task.Run(Serve);

            _communicator = new CommonServerCommunicator(_baseUrl);
            var httpService = new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler);
            var manager = new ApiRequestManager(new JsonFormatter(), httpService, new UriResolver(_baseUrl),
                new DefaultApiLogger(), new CacheControlHttpClientConfigurator());
            _conveyor = new RequestConveyor(manager) { Steps = new IRequestConveyorStep[] { new RepeatRequestConveyorStep() } };
        }

        [Fact]
        public async Task Request_ReachesServerAndReturnsItsData()
        {
            var rpc = new RpcAddress(_communicator, "bonus/collect");

            // The request object comes from the factory delegate; with level 7 the server answers
            // 7 * 100 = 700 coins.
            var response = await _conveyor.MakeRequest<CollectResponse>(rpc, () => new CollectRequest { level = 7 }, new RequestExecutionParams(true));

            Assert.Equal(700, response.coins);
        }

        [Fact]
        public async Task ServerErrorCode_ThrowsUnlessAllowed()
        {
            var rpc = new RpcAddress(_communicator, "bonus/expired");

            var ex = await Assert.ThrowsAsync<ApiResponseException>(() =>
                _conveyor.MakeRequest<CollectResponse>(rpc, () => new CollectRequest(), new RequestExecutionParams(true)));
            Assert.Equal(-705, ex.ErrorCode);

            // Passing -705 as an allowed code makes MakeRequestSafe return an unsuccessful result
            // carrying that code instead of throwing as MakeRequest did.
            var safe = await _conveyor.MakeRequestSafe<CollectResponse>(rpc, () => new CollectRequest(), new RequestExecutionParams(true), -705L);
            Assert.False(safe.IsSuccessful);
            Assert.Equal(-705, safe.ErrorCode);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContextAsync throws once the listener is closed, which ends the loop when
                // Dispose runs.
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream))
                    body = await reader.ReadToEndAsync();

                string answer;
                if (context.Request.Url.AbsolutePath.EndsWith("/bonus/collect"))
                {
                    // The body is parsed as a query string, so the test relies on the level
                    // arriving as a form field such as "level=7"; a missing field counts as 0 and
                    // pays 0 coins.
                    var level = long.Parse(System.Web.HttpUtility.ParseQueryString(body)["level"] ?? "0");
                    answer = "{\"data\":{\"coins\":" + level * 100 + "},\"service\":{\"errorCode\":0}}";
                }
                else
                {
                    // Any path other than bonus/collect gets the -705 error with null data.
                    answer = "{\"data\":null,\"service\":{\"errorCode\":-705}}";
                }

                // Every answer is UTF-8 JSON with data and service.errorCode; Close sends it
                // before the loop waits for the next request.
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Binding port 0 lets the OS assign a free loopback port, which is read back before the
        /// socket is released for the HttpListener to use.
        /// </summary>
        private static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
