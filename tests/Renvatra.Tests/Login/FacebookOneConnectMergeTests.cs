/*
 * Wires a real AuthenticationApi and AuthenticationFacade to a GameServer stub and a per-test
 * settings directory, then builds a FacebookLoginController from only what its associate step
 * reads. The test logs in with OneConnect first and checks that the Facebook credentials still
 * resolve to a different user. It then calls the controller's private step by reflection and
 * checks that the same Facebook login now answers the OneConnect user id.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.Logger;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics.SessionTracking;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.UserService.Service;
using Core.Http;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using Renvatra.Stubs.Server;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Login
{
    // A OneConnect player who connects Facebook: FacebookLoginController's login-and-associate step (the deepest step of
    // its merge branch; OnStart first needs the maintenance controller and the Facebook SDK's page) sees the last
    // login the OneConnect login recorded and joins the OneConnect account to the Facebook user on stubs/Server.
    public class FacebookOneConnectMergeTests : IDisposable
    {
        // the OneConnect profile and the client type the controller asks for
        public class Settings : DispatchProxy
        {

            /// <summary>
            /// DispatchProxy routes every interface call here by member name, with property getters
            /// arriving as "get_X"; one proxy class serves both the client type resolver and the
            /// profile provider, and any member besides these two throws with its name.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    // The same token that the test's own OneConnect login uses.
                    case "get_NetworkProfile": return new BRITEVEX.Shared.OneConnect.Model.OneConnectUserInfo("oc-token-1");
                    case "Resolve": return SYDENOR.Common.Model.ClientType.AndroidGoogle;
                    default: throw new InvalidOperationException(method.Name);
                }
            }
        }

        public FacebookOneConnectMergeTests()
        {
            // The XLog default manager is process-wide, so it is initialized only while it has no
            // config yet; xUnit builds a new instance for each test.
            if (XLog.LogManager.Default.Config == null)
                XLog.LogManager.Init(new XLog.LogConfig(null));
        }

        /// <summary>
        /// Field initializers run per test, so each test gets a freshly started stub server and a
        /// unique temp home (Guid "N" gives 32 hex digits, no hyphens).
        /// </summary>
        private readonly GameServer _server = new GameServer().Start();
        private readonly string _home = Path.Combine(Path.GetTempPath(), "renvatra-oc-merge-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Stops the server, then deletes the home recursively if anything created it.
            _server.Dispose();
            if (Directory.Exists(_home)) Directory.Delete(_home, true);
        }

        [Fact]
        public async Task Connecting_facebook_after_a_oneconnect_login_joins_the_oneconnect_account()
        {
            // Every request goes to the stub's BaseUrl, with no throttling.
            var manager = new ApiRequestManager(new JsonFormatter(), new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler),
                new ApiCommunication.API.Infra.UriResolver(_server.BaseUrl), new DefaultApiLogger(), new CacheControlHttpClientConfigurator());
            var device = DispatchProxy.Create<IDeviceInfo, AuthenticationApiTests.Device>();
            // Application settings are kept one file per key under the temp home.
            var provider = new ApplicationSettingsProvider(new SYDENOR.Common.Env.FilePerKeyValueStorage(new SyncPclStorage.NET.SyncStorage().OpenDirectory(_home)));
            // Dynamic config is built from "{}", so no keys are set for the session tracking
            // settings.
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(System.Text.Encoding.UTF8.GetBytes("{}")));
            config.Build(new DynamicConfigOptions());
            var appSettings = new AppSettings(provider);
            var events = new SessionEventAggregator();
            var api = new AuthenticationApi(manager, appSettings, new AuthenticationApiTests.IdService(), device, null,
                new SessionTrackingService(new SessionTrackingParameters(provider), events, new RootEventAggregator()),
                new SessionTrackingSettings(config));
            // The factory turns the facade's login result (session, mode, new-version flag) into a
            // GameSession.
            var facade = new AuthenticationFacade(events, api, null, device, appSettings, new BRITEVEX.Shared.RegistrationReminders.RegistrationReminderSettings(),
                (session, mode, newVersion) => new GameSession(session, mode, newVersion));
            // Social settings live in their own "social" subfolder; the feature filter is made
            // without running its constructor, so all its fields hold defaults.
            var controller = new FacebookLoginController(events, null, null, facade, new ExecutionStrategies(null, null), null, (view, id) => null, null,
                new BRITEVEX.Social.Settings.SocialNetworkSettings(new SYDENOR.Common.Settings.ApplicationSettingsProvider(new Core.Settings.FilePerKeyValueStorage(
                    new Core.Storage.FileSystemDirectory(Path.Combine(_home, "social")), new SYDENOR.Common.Env.JsonObjectSerializer()))), null, null, appSettings, null,
                DispatchProxy.Create<SYDENOR.Common.Env.IClientTypeResolver, Settings>(), null, null,
                DispatchProxy.Create<BRITEVEX.Shared.OneConnect.Model.IOneConnectProfileProvider, Settings>(), null, null, null,
                (UserServiceFeatureFilter)RuntimeHelpers.GetUninitializedObject(typeof(UserServiceFeatureFilter)));
            // Sets ControllerBase's private stop token directly, since the controller is never
            // started here.
            typeof(SYDENOR.Common.Controllers.Infra.ControllerBase).GetField("_stopToken", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(controller, new CancellationTokenSource());

            var oneConnect = await facade.LoginWithOneConnect(new BRITEVEX.Social.OneConnect.Model.OneConnectUserInfo("oc-token-1"), CancellationToken.None);
            // Before the association, the Facebook login yields a user of its own.
            Assert.NotEqual(oneConnect.Session.UserId, (await api.SocialLogin("fb-2", "token-2")).Data.user_id);

            // Invoke returns the step's Task, and awaiting it lets the step's exceptions reach the
            // test.
            await (Task)typeof(FacebookLoginController).GetMethod("LoginAndAssociateSocialNetworkUser", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(controller, new object[] { new SocialNetwork.Features.SocialNetworkUser { Id = "fb-2", AccessToken = "token-2" } });

            // After the step, the same Facebook credentials answer the OneConnect user.
            Assert.Equal(oneConnect.Session.UserId, (await api.SocialLogin("fb-2", "token-2")).Data.user_id);
        }
    }
}
