/*
 * AuthenticationApi is built over a real HTTP request manager pointed at a stub GameServer, with a
 * proxy Android device and a fixed IdService. A login before registration fails. After
 * StandaloneRegister, StandaloneLogin succeeds. Its user and session ids form a session that
 * LobbyRawApi accepts, and GetUserInfo reports the start balance of a new player.
 * AccountMergeTests reuses Device and IdService.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.Logger;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics.SessionTracking;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.Settings;
using Core.Http;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using Renvatra.Stubs.Server;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Login
{
    // The login API against stubs/Server: a guest's device registers, then logs in to the session the other APIs send.
    public class AuthenticationApiTests : IDisposable
    {
        // An Android phone as the login reads it.
        public class Device : DispatchProxy
        {
            /// <summary>
            /// Answers four getters by member name; the two enum values are parsed by name against
            /// the member's return type.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                switch (targetMethod.Name)
                {
                    case "get_ApplicationVersion": return "1.34.7";
                    case "get_DeviceUniqueIdentifier": return "udid-1";
                    case "get_PlatformType": return Enum.Parse(targetMethod.ReturnType, "Android");
                    case "get_StandaloneClientType": return Enum.Parse(targetMethod.ReturnType, "AndroidGoogleStandalone");
                }
                // Any other member returns the default of a value type, or null for a reference
                // type.
                return targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }

        /// <summary>
        /// Sets the Android id and the footprint to the same fixed value.
        /// </summary>
        internal class IdService : IIdService
        {
            public Task FillIdentificationAsync(IDeviceIdentification identification)
            {
                identification.AndroidId = "android-1";
                return Task.CompletedTask;
            }

            public string CalculateFootprint() => "android-1";
        }

        /// <summary>
        /// Each test instance starts its own server; Dispose stops it and deletes the settings
        /// folder.
        /// </summary>
        private readonly GameServer _server = new GameServer().Start();
        private readonly string _home = Path.Combine(Path.GetTempPath(), "renvatra-auth-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            _server.Dispose();
            if (Directory.Exists(_home)) Directory.Delete(_home, true);
        }

        [Fact]
        public async Task A_new_device_registers_as_a_guest_and_logs_in_to_its_own_account()
        {
            // Requests are JSON over a new HttpClient with no throttling, sent to the server's
            // base URL.
            var manager = new ApiRequestManager(new JsonFormatter(), new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler),
                new ApiCommunication.API.Infra.UriResolver(_server.BaseUrl), new DefaultApiLogger(), new CacheControlHttpClientConfigurator());
            var device = DispatchProxy.Create<IDeviceInfo, Device>();
            var settings = new ApplicationSettingsProvider(new SYDENOR.Common.Env.FilePerKeyValueStorage(new SyncPclStorage.NET.SyncStorage().OpenDirectory(_home)));
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(System.Text.Encoding.UTF8.GetBytes("{}")));
            config.Build(new DynamicConfigOptions());
            var api = new AuthenticationApi(manager, new AppSettings(settings), new IdService(), device, null,
                new SessionTrackingService(new SessionTrackingParameters(settings), new SessionEventAggregator(), new RootEventAggregator()),
                new SessionTrackingSettings(config));

            // The device has not registered yet, so login throws UserIsNotRegisteredException.
            await Assert.ThrowsAsync<UserIsNotRegisteredException>(() => api.StandaloneLogin());
            await api.StandaloneRegister();
            // After registering, the same device logs in to its guest account.
            var login = await api.StandaloneLogin();

            // A standalone session built from the login's ids is accepted by the lobby API; the
            // new account holds Player.StartBalance.
            var userInfo = await new LobbyRawApi(manager, device).GetUserInfo(ServerSession.CreateStandalone(login.Data.user_id, login.Data.session_id, device.StandaloneClientType));
            Assert.Equal(Player.StartBalance, userInfo.balance);
        }
    }
}
