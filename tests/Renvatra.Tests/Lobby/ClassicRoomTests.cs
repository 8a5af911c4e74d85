using System;
using System.Linq;
using Android.OS;
using Autofac;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Game;
using BRITEVEX.Arena.Load;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Machines;
using Xunit;

namespace Renvatra.Tests.Lobby
{
    // The lobby's room button (ArenaController's OpenRoomResult for the classic room): the root reloads the lobby for that
    // room with an ArenaLoadingController (its loading screen needs art, so the test builds the controller as the root does
    // next and starts it under the root), whose machines and classic room settings (lobby/v4/SlotoClassicInfo) the session takes.
    [Collection("Android device")]
    public class ClassicRoomTests : MachineShell
    {
        [Fact]
        public void Switching_to_the_classic_room_loads_its_machines_open_by_the_players_days()
        {
            LoadTheLobby();
            var games = _session.Games;
            var build = _lobby.Resolve<ControllerFactory>().CreateEx<ArenaLoadingController>(_lobby)
                .Set(c => c.Job = _lobby.Resolve<ArenaLoadJob>())
                .Set(c => c.Room = ArenaRoom.Classic)
                .WithCanvas(RootScene)
                .BuildAsync();
            Assert.True(RunUntil(() => build.IsCompleted));

            new Handler(Looper.MainLooper).Post(() => _root.AddController(build.Result));
            // the reload's job stops where the top panel needs its art
            var end = Record.Exception(() => RunUntil(() => _session.Games != games));

            Assert.True(end == null || end.GetBaseException() is NullReferenceException, end?.ToString());
            var classic = _session.Games.All.Where(g => g.IsClassicRoom).OrderBy(g => g.Position).ToArray();
            Assert.Equal(GameServer.ClassicMachinesCount, classic.Length);
            Assert.All(classic, g => Assert.True(g.IsAvailable));
            Assert.Equal(new[] { SlotoClassicState.Unlocked, SlotoClassicState.Unlocked, SlotoClassicState.Tomorrow, SlotoClassicState.Tomorrow },
                classic.Take(4).Select(g => g.SlotoClassicState));
            Assert.All(classic.Skip(4), g => Assert.Equal(SlotoClassicState.FromLevel, g.SlotoClassicState));
            Assert.Equal(GameServer.ClassicRoomAllMachinesLevel, _session.ClassicRoomSettings.AllGamesUnlockLevel);
        }
    }
}
