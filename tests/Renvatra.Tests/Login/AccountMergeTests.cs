/*
 * AuthenticationApi is built over a real HTTP request manager aimed at a stub GameServer started
 * for this test instance. The Device proxy and IdService from AuthenticationApiTests are reused,
 * so the login sees the same device identity. The steps are: a merge before registration fails,
 * then the guest registers and logs in, and a first social login creates a different user. Merging
 * with that social session makes a later social login answer the guest's user id.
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
    // A guest who connects Facebook (SocialNetworkLoginController with a standalone account): AuthenticationApi.Merge joins the
    // device's guest account to the Facebook user, so the Facebook login answers the guest's account.
    public class AccountMergeTests : IDisposable
    {
        /// <summary>
        /// Each test instance starts its own server; Dispose stops it and removes the settings
        /// folder.
        /// </summary>
        private readonly GameServer _server = new GameServer().Start();
        private readonly string _home = Path.Combine(Path.GetTempPath(), "renvatra-merge-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            _server.Dispose();
            if (Directory.Exists(_home)) Directory.Delete(_home, true);
        }

        [Fact]
        public async Task Merging_joins_the_guest_account_to_the_facebook_user()
        {
            // Requests are JSON over a new HttpClient with no throttling, sent to the server's
            // base URL.
            var manager = new ApiRequestManager(new JsonFormatter(), new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler),
                new ApiCommunication.API.Infra.UriResolver(_server.BaseUrl), new DefaultApiLogger(), new CacheControlHttpClientConfigurator());
            var device = DispatchProxy.Create<IDeviceInfo, AuthenticationApiTests.Device>();
            var settings = new ApplicationSettingsProvider(new SYDENOR.Common.Env.FilePerKeyValueStorage(new SyncPclStorage.NET.SyncStorage().OpenDirectory(_home)));
            // An empty config, so the session tracking settings find no keys set.
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(System.Text.Encoding.UTF8.GetBytes("{}")));
            config.Build(new DynamicConfigOptions());
            var api = new AuthenticationApi(manager, new AppSettings(settings), new AuthenticationApiTests.IdService(), device, null,
                new SessionTrackingService(new SessionTrackingParameters(settings), new SessionEventAggregator(), new RootEventAggregator()),
                new SessionTrackingSettings(config));

            // Before the device has registered, a merge throws UserIsNotRegisteredException.
            await Assert.ThrowsAsync<UserIsNotRegisteredException>(() => api.Merge(ServerSession.CreateSocial("0", "s", "fb-1", device.SocialNetworkClientType), "token-1", "fb-1"));
            await api.StandaloneRegister();
            // The guest's user id, kept for the final comparison.
            var guest = (await api.StandaloneLogin()).Data.user_id;
            var social = await api.SocialLogin("fb-1", "token-1");
            // The first social login creates a user separate from the guest.
            Assert.NotEqual(guest, social.Data.user_id);

            // The merge uses the social login's session id with "0" as the user id, plus the
            // device's social client type.
            await api.Merge(ServerSession.CreateSocial("0", social.Data.session_id, "fb-1", device.SocialNetworkClientType), "token-1", "fb-1");

            // After the merge, the same social login answers the guest's account.
            Assert.Equal(guest, (await api.SocialLogin("fb-1", "token-1")).Data.user_id);
        }
    }
}
