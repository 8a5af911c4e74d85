using System;
using System.Threading;
using Autofac;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Common.Model;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Login
{
    // The login and the relogin of the built start against stubs/Server: a lost session is renewed, and the server's
    // refusals at login reach LoginController's update popup and maintenance screen.
    [Collection("Android device")]
    public class LoginThroughTheAppShellTests : AppShell
    {
        [Fact]
        public void A_session_the_server_dropped_is_renewed_by_a_relogin_and_the_call_answered()
        {
            var authenticated = RunUntilTheLobbyLoads(BuildContainer(), out _);
            var session = authenticated.Resolve<GameSession>().Session;
            var dropped = session.SessionId;
            _host.Server.Clock = () => DateTime.UtcNow + GameServer.SessionIdleLimit + TimeSpan.FromMinutes(1);

            var userInfo = authenticated.Resolve<LobbyApi>().GetUserInfo();

            Assert.True(RunUntil(() => userInfo.IsCompleted), "no answer in time");
            Assert.Equal(Player.StartBalance, userInfo.Result.balance);
            Assert.NotEqual(dropped, session.SessionId);
            // the lobby's JSON calls send the new session in their headers
            var inbox = authenticated.Resolve<LobbyApi>().GetUserMessages();
            Assert.True(RunUntil(() => inbox.IsCompleted), "no answer in time");
            Assert.NotEmpty(inbox.Result);
        }

        [Fact]
        public void An_app_older_than_the_servers_minimal_version_is_shown_the_update_popup_at_login()
        {
            var container = BuildContainer();
            _host.Server.MinimalAppVersion = "99.0";

            Assert.True(RunTheLoginUntilItReaches("OnUpdateRequired", container), "the login did not turn to the update popup");
        }

        [Fact]
        public void A_server_under_maintenance_shows_the_maintenance_screen_at_login()
        {
            var container = BuildContainer();
            _host.Server.UnderMaintenance = true;

            Assert.True(RunTheLoginUntilItReaches("OnMaintenance", container), "the login did not turn to the maintenance screen");
        }

        // A guest's login as RenvatraGame starts it (the root), run until LoginController's step shows its screen: the package
        // holds no art, so the screen's overlay stops at its blank scene, with the step in the error's trace.
        private bool RunTheLoginUntilItReaches(string step, IContainer container)
        {
            StartTheRoot(container);

            var until = DateTime.UtcNow.AddSeconds(60);
            var reached = false;
            while (!reached && DateTime.UtcNow < until)
            {
                try
                {
                    Pump();
                }
                catch (Exception e) when (e.ToString().Contains("LoginController." + step + "()"))
                {
                    reached = true;
                }
                catch (Exception e) when (e.ToString().Contains("LoginController.ShowLoginScreen("))
                {
                    // the login screen each refusal shows first: no art either
                }
                Thread.Sleep(1);
            }
            return reached;
        }
    }
}
