using System;
using System.Linq;
using System.Reflection;
using Autofac;
using BRITEVEX.Arena;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using RemoteResources;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Lobby
{
    // The lobby's load through the built container: a guest logged in against stubs/Server, the load run by the app's root
    // on the app's own threads. Its job then builds the top panel, which has no art here: the load ends there, after the
    // session took the server's state.
    [Collection("Android device")]
    public class LobbyLoadTests : AppShell
    {
        [Fact]
        public void A_guests_lobby_load_gives_the_session_the_servers_machines_features_balance_and_level()
        {
            // the splash the load shows first: a blank scene object, as its scenes would make it
            typeof(SpinnerSplash).GetField("_splash", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(_game.Navigator.Splash, new global::Evtero.Scene.SceneObject(_game));
            var container = BuildContainer();
            var session = RunUntilTheLobbyLoads(container, out _).Resolve<GameSession>();

            // the load runs until its job builds the top panel, which has no art here; the session has taken the server's state by then
            var end = Record.Exception(() => RunUntil(() => false));
            Assert.True(end is Autofac.Core.DependencyResolutionException && end.InnerException?.InnerException is NullReferenceException, end?.ToString());
            // the remote resources the load ran have taken the machines on their own thread
            container.ResolveNamed<ThreadWithContext>("RemoteResourceManagerSync").Send(() => { });

            Assert.Equal(GameServer.Machines, session.Games.All.Select(g => g.GameId));
            var machine = session.Games.All.Last();
            Assert.Equal((GameServer.MachineResourceFile(machine.GameId), GameServer.MachineVersion), (machine.ResourceFile, machine.Version));
            Assert.Equal(_host.Server.Features.Values.Distinct().OrderBy(id => id), session.Features.Select(f => (int)f).OrderBy(id => id));
            Assert.Equal(_host.Server.BalanceOf(_host.Server.UserIdOfSession(session.Session.SessionId)), session.Balance);
            Assert.Equal(1, session.UserInfo.level);
        }
    }
}
