/*
 * Tests LevelServiceApi against an HttpListener on a free loopback port, served by a loop this
 * class runs itself. The server answers level data only when the path names user 42 and the query
 * carries sessionId s1; otherwise it returns null data and error code -1. The asserted level 5
 * therefore proves that both the path and the query were sent. The constructor starts the listener
 * before starting the loop and building the pipeline, and Dispose closes the listener, which ends
 * the loop.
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
using ApiCommunication.Logger;
using BRITEVEX.Shared.API.UserInfo.Level;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Server.Model;
using Core.Http;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.SharedApi
{
    // A level service on 127.0.0.1 (the default server): "users/{id}/level" answers level 5 when the session id comes in the URI.
    public class LevelServiceApiTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly RequestConveyor _conveyor;

        public LevelServiceApiTests()
        {
            // Port 0 lets the system choose a free port; the socket is stopped at once so that
            // HttpListener can take that port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var baseUrl = $"http://127.0.0.1:{((IPEndPoint)socket.LocalEndpoint).Port}/";
            socket.Stop();
            _listener.Prefixes.Add(baseUrl);
            _listener.Start();
            // Serve runs in the background for the life of the instance, and its task is not
            // awaited.
            Task.Run(Serve);

            var httpService = new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler);
            var manager = new ApiRequestManager(new JsonFormatter(), httpService, new UriResolver(baseUrl),
                new DefaultApiLogger(), new CacheControlHttpClientConfigurator());
            _conveyor = new RequestConveyor(manager) { Steps = new IRequestConveyorStep[] { new RepeatRequestConveyorStep() } };
        }

        [Fact]
        public async Task GetUserLevelInfo_SendsSessionInUriAndReadsLevel()
        {
            // A standalone session for user 42 with session id s1, the two values the server
            // checks.
            var session = new GameSession(ServerSession.CreateStandalone("42", "s1", ClientType.AndroidGoogle), LoginMode.Standalone, false);

            var info = await new LevelServiceApi(session, _conveyor).GetUserLevelInfo();

            // Only the success answer has level 5 and next-level experience 250; a wrong path or
            // query yields null data and error -1.
            Assert.Equal(5, info.userLevel);
            Assert.Equal(250, info.nextLevelExperience);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener makes GetContextAsync throw, which is how the loop ends;
                // any exception stops serving.
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }

                // The request body is read through and dropped before the reply is written.
                using (var reader = new StreamReader(context.Request.InputStream))
                    await reader.ReadToEndAsync();

                var ok = context.Request.Url.AbsolutePath == "/users/42/level" && context.Request.QueryString["sessionId"] == "s1";
                var answer = ok
                    ? "{\"data\":{\"userLevel\":5,\"userExperience\":120,\"currentLevelExperience\":100,\"nextLevelExperience\":250},\"service\":{\"errorCode\":0}}"
                    : "{\"data\":null,\"service\":{\"errorCode\":-1}}";

                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                // Close ends this exchange, and the client's call completes after it.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
