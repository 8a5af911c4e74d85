/*
 * The test pins the server clock, loads the lobby, and hooks Autofac's Activated event on the
 * single registration of TournamaniaPopupController to capture the instance that the factory
 * builds. It builds the controller through ControllerFactory with a child of a lobby view context
 * and a bare canvas, then waits until the build completes. It then reads the controller's private
 * _tournamentsTask by reflection and checks the daily and weekly contest lists.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using BRITEVEX.Arena.Arena.Tournamania;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Tournamania;
using BRITEVEX.Tournamania.API.Contest.Dto;
using Evtero.Scene;
using SYDENOR.Common.UI.ViewContext;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Tournamania
{
    // The lobby's tournaments: the bottom panel's button (BottomPanelController.OpenTournamania) has ArenaController make
    // the tournament popup controller in the lobby's scope, and the controller asks the contest server for its lists.
    [Collection("Android device")]
    public class TournamaniaTests : LobbyShell
    {
        [Fact]
        public void The_lobbys_tournament_popup_gets_the_running_contests_of_the_contest_server()
        {
            // A fixed clock keeps the contest times the server returns the same on every run.
            _host.Server.Clock = () => new DateTime(2026, 12, 12, 18, 0, 0, DateTimeKind.Utc);
            LoadTheLobby();
            TournamaniaPopupController made = null;
            // Single() fails if the controller is registered zero times or more than once; the
            // handler is the only way the test gets the instance.
            _lobby.ComponentRegistry.RegistrationsFor(new TypedService(typeof(TournamaniaPopupController))).Single().Activated +=
                (s, e) => made = (TournamaniaPopupController)e.Instance;

            // made as ArenaController.ShowTournamania makes it (the popup's view, made next, waits on the art)
            var game = _lobby.Resolve<global::Evtero.Game>();
            var lobbyView = _lobby.Resolve<ViewContext.Factory>()(new SceneObject(game, null));
            var build = _lobby.Resolve<ControllerFactory>().CreateEx<TournamaniaPopupController>()
                .WithContext(lobbyView.CreateChild()).WithCanvas(new SceneObject(game, null)).BuildAsync();
            Assert.True(RunThrough(() => build.IsCompleted));

            // This reflection depends on the private field's name and type; a rename makes
            // GetField return null, and a type change makes the cast throw.
            var contests = (Task<Tuple<ContestResult[], DateTime>>)typeof(TournamaniaPopupController)
                .GetField("_tournamentsTask", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(made);
            Assert.True(RunThrough(() => contests.IsCompleted));
            var daily = contests.Result.Item1.Single(c => c.contestListEntity.type == ContestListType.Daily);
            Assert.Equal(new[] { 1, 2, 3 }, daily.contestListEntity.gameSubtypeId);
            // ttf is compared in milliseconds: six hours is 21,600,000.
            Assert.Equal(TimeSpan.FromHours(6).TotalMilliseconds, daily.contestListEntity.ttf);
            Assert.IsType<TournamaniaService>(_lobby.Resolve<ITournamaniaService>());
            Assert.Equal(3, contests.Result.Item1.Single(c => c.contestListEntity.type == ContestListType.Weekly).contestListEntity.fromLevel);
        }
    }
}
