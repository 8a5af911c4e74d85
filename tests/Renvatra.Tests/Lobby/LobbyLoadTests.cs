using System.Linq;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Lobby
{
    // The lobby's load through the built container: a guest logged in against stubs/Server, the load run by the app's root
    // on the app's own threads. Its job then builds the top panel, which has no art here: the load ends there, after the
    // session took the server's state.
    [Collection("Android device")]
    public class LobbyLoadTests : LobbyShell
    {
        [Fact]
        public void A_guests_lobby_load_gives_the_session_the_servers_machines_features_balance_and_level()
        {
            LoadTheLobby();

            Assert.Equal(GameServer.Machines, _session.Games.All.Select(g => g.GameId));
            var machine = _session.Games.All.Last();
            Assert.Equal((GameServer.MachineResourceFile(machine.GameId), GameServer.MachineVersion), (machine.ResourceFile, machine.Version));
            Assert.Equal(_host.Server.Features.Values.Distinct().OrderBy(id => id), _session.Features.Select(f => (int)f).OrderBy(id => id));
            Assert.Equal(_host.Server.BalanceOf(_host.Server.UserIdOfSession(_session.Session.SessionId)), _session.Balance);
            Assert.Equal(1, _session.UserInfo.level);
        }
    }
}
