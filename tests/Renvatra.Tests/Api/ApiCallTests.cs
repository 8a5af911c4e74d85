using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.UserService.Api.Dto;
using Core.Http;
using Renvatra.Stubs.Server;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Api
{
    // The client's server calls (the older LobbyRawApi over ApiBase, the newer request conveyor) against stubs/Server.
    public class ApiCallTests : IDisposable
    {
        // The device as LobbyRawApi reads it: only its application version.
        public class Device : DispatchProxy
        {
            public string Version;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == "get_ApplicationVersion")
                    return Version;
                return targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }

        private readonly GameServer _server = new GameServer().Start();
        private readonly ApiRequestManager _manager;

        public ApiCallTests()
        {
            var httpService = new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler);
            _manager = new ApiRequestManager(new JsonFormatter(), httpService, new UriResolver(_server.BaseUrl),
                new DefaultApiLogger(), new CacheControlHttpClientConfigurator());
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private LobbyRawApi Lobby(string appVersion)
        {
            var device = DispatchProxy.Create<IDeviceInfo, Device>();
            ((Device)(object)device).Version = appVersion;
            return new LobbyRawApi(_manager, device);
        }

        // A guest's login as the client's user service makes it: register the device, log in with its token.
        private async Task<ServerSession> LogInGuest()
        {
            var conveyor = new RequestConveyor(_manager);
            var headers = new Dictionary<string, string> { { "User-Agent", "platform" } };
            var register = new RpcAddress(ServerCommunicator.MobileRegistrationService, "register/android", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var login = new RpcAddress(ServerCommunicator.LoginService, "login", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);

            var registered = (await conveyor.MakeRequestSafe<RegisterResponse>(register, () => new RegisterAndroidRequest { guid = "device-1", androidId = "a1" },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data;
            var session = (await conveyor.MakeRequestSafe<LoginResponse>(login, () => new LoginRequest { loginToken = registered.loginToken },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data;
            return ServerSession.CreateStandalone(null, session.sessionToken, default);
        }

        [Fact]
        public async Task An_outdated_app_gets_the_force_update_error_as_ForceUpdateException()
        {
            var session = await LogInGuest();
            _server.MinimalAppVersion = "2.0.0";

            await Assert.ThrowsAsync<ForceUpdateException>(() => Lobby("1.34.7").GetUserInfo(session));
        }

        [Fact]
        public async Task An_unknown_session_comes_back_as_the_servers_error_code()
        {
            var ex = await Assert.ThrowsAsync<ApiCommunication.Exceptions.ApiResponseException>(() =>
                Lobby("1.34.7").GetUserInfo(ServerSession.CreateStandalone(null, "no-such-session", default)));

            Assert.Equal(GameServer.InvalidSession, ex.ErrorCode);
        }
    }
}
