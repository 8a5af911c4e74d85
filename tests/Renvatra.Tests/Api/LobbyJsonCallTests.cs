/*
 * Sends JSON requests through one ApiRequestManager to a GameServer started for each test instance
 * and disposed with it. Call builds a request from the manager's service address plus a method
 * path, lets the caller fill it, sends it and converts the reply. With no session header set, the
 * lobby inbox call is answered with the server's invalid-session code.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using Core.Http;
using Renvatra.Stubs.Server;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Api
{
    // The newer lobby server's calls as LobbyApi makes them (CreateJsonRequest, ApiRequestManager.SendRequest,
    // ToUniformResponse) against stubs/Server: the session travels in the headers, as HeaderParametersHttpClientConfigurator sends it.
    public class LobbyJsonCallTests : IDisposable
    {
        /// <summary>
        /// Adds a session_id header to each configured client only once SessionId is set. It stays
        /// null in every test here, so requests carry no session.
        /// </summary>
        private class SessionHeaders : IHttpClientConfigurator
        {
            public string SessionId;

            public void Configure(HttpClient client, RpcAddress rpcAddress)
            {
                if (SessionId != null)
                    client.DefaultRequestHeaders.Add("session_id", SessionId);
            }
        }

        private readonly GameServer _server = new GameServer().Start();
        private readonly SessionHeaders _headers = new SessionHeaders();
        private readonly ApiRequestManager _manager;

        public LobbyJsonCallTests()
        {
            // The HttpService gets a new HttpClient from its factory and the null throttler, and
            // the session configurator is passed last so it applies to the clients the manager
            // uses.
            _manager = new ApiRequestManager(new JsonFormatter(), new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler),
                new UriResolver(_server.BaseUrl), new DefaultApiLogger(), _headers);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private async Task<ApiCommunication.Network.UniformResponse<T>> Call<T>(string method, Action<JsonApiRequest> fill = null)
        {
            // RemoteServiceUri comes from the UriResolver over the server's base URL, so method
            // names are plain paths such as lobby/INBox.
            var request = new JsonApiRequest(_manager.RemoteServiceUri + method);
            fill?.Invoke(request);
            return (await _manager.SendRequest(request)).ToUniformResponse<T>();
        }

        [Fact]
        public async Task A_servers_error_code_comes_back_in_the_answer_and_maintenance_throws()
        {
            var answer = await Call<UserMessage[]>("lobby/INBox");
            Assert.False(answer.IsSuccessful);
            // An error reply is not thrown: it comes back unsuccessful with the server's code,
            // here InvalidSession.
            Assert.Equal(GameServer.InvalidSession, answer.ErrorCode);

            _server.UnderMaintenance = true;
            // Maintenance, unlike the session error, surfaces as ServerUnderMaintenanceException
            // from the same call.
            await Assert.ThrowsAsync<ServerUnderMaintenanceException>(() => Call<UserMessage[]>("lobby/INBox"));
        }

        [Fact]
        public async Task No_answer_after_the_silent_reconnect_is_NoResponseException()
        {
            // The stopped server gives no reply at all, and SendRequest itself throws
            // NoResponseException before any conversion.
            _server.Dispose();
            await Assert.ThrowsAsync<ApiCommunication.Exceptions.NoResponseException>(() => _manager.SendRequest(new JsonApiRequest(_manager.RemoteServiceUri + "lobby/INBox")));
        }
    }
}
