using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.UserService.Api.Dto;
using Core.Http;
using Renvatra.Stubs.Server;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Api
{
    // LobbyApi (with the GameSession it is made with) calling stubs/Server on 127.0.0.1 for a logged-in guest.
    public class LobbyApiTests : IDisposable
    {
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

        public LobbyApiTests()
        {
            _manager = new ApiRequestManager(new JsonFormatter(), new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler),
                new UriResolver(_server.BaseUrl), new DefaultApiLogger(), _headers);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        [Fact]
        public async Task The_piggy_bank_of_the_logged_in_player_comes_back_from_the_server()
        {
            var conveyor = new RequestConveyor(_manager);
            var headers = new Dictionary<string, string> { { "User-Agent", "platform" } };
            var register = new RpcAddress(ServerCommunicator.MobileRegistrationService, "register/android", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var login = new RpcAddress(ServerCommunicator.LoginService, "login", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var registered = (await conveyor.MakeRequestSafe<RegisterResponse>(register, () => new RegisterAndroidRequest { guid = "device-l", androidId = "device-l" },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data;
            var token = (await conveyor.MakeRequestSafe<LoginResponse>(login, () => new LoginRequest { loginToken = registered.loginToken },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data.sessionToken;
            _headers.SessionId = token;
            var session = new GameSession(ServerSession.CreateStandalone(_server.UserIdOfSession(token), token, default(ClientType)), LoginMode.Standalone, false);
            var lobbyApi = new LobbyApi(_manager, null, session, null, null, null);

            var piggyBank = await lobbyApi.GetPiggyBank();

            Assert.Equal(GameServer.PiggyBankGoal, piggyBank.goal);
            Assert.Equal(GameServer.PiggyBankGoal * 2, piggyBank.piggyCap);
        }
    }
}
