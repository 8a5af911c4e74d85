using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using BRITEVEX.Arena;
using BRITEVEX.Arena.Arena.Tournamania;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Tournamania;
using BRITEVEX.Tournamania.API.Contest.Dto;
using Evtero.Scene;
using RemoteResources;
using SYDENOR.Common.UI.ViewContext;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Tournamania
{
    // The lobby's tournaments: the bottom panel's button (BottomPanelController.OpenTournamania) has ArenaController make
    // the tournament popup controller in the lobby's scope, and the controller asks the contest server for its lists.
    [Collection("Android device")]
    public class TournamaniaTests : AppShell
    {
        // Runs the app as RunUntil does; the lobby the load makes has no art here (its top panel's view finds no nodes), which
        // ends only the step that makes it.
        private bool RunPastTheLobbysArt(Func<bool> condition)
        {
            for (var step = 0; ; step++)
            {
                try
                {
                    return RunUntil(condition);
                }
                catch (DependencyResolutionException e) when (step < 5 && e.InnerException?.InnerException is NullReferenceException)
                {
                }
            }
        }

        [Fact]
        public void The_lobbys_tournament_popup_gets_the_running_contests_of_the_contest_server()
        {
            _host.Server.Clock = () => new DateTime(2026, 12, 12, 18, 0, 0, DateTimeKind.Utc);
            // the package has no art: the splash the load shows is a blank scene object, as its scenes would make it
            typeof(SpinnerSplash).GetField("_splash", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(_game.Navigator.Splash, new SceneObject(_game));
            var authenticated = RunUntilTheLobbyLoads(BuildContainer(), out _);
            var session = authenticated.Resolve<GameSession>();
            Assert.True(RunPastTheLobbysArt(() => session.Games != null));
            TournamaniaPopupController made = null;
            authenticated.ComponentRegistry.RegistrationsFor(new TypedService(typeof(TournamaniaPopupController))).Single().Activated +=
                (s, e) => made = (TournamaniaPopupController)e.Instance;

            // made as ArenaController.ShowTournamania makes it (the popup's view, made next, waits on the art)
            var game = authenticated.Resolve<global::Evtero.Game>();
            var lobbyView = authenticated.Resolve<ViewContext.Factory>()(new SceneObject(game, null));
            var build = authenticated.Resolve<ControllerFactory>().CreateEx<TournamaniaPopupController>()
                .WithContext(lobbyView.CreateChild()).WithCanvas(new SceneObject(game, null)).BuildAsync();
            Assert.True(RunPastTheLobbysArt(() => build.IsCompleted));

            var contests = (Task<Tuple<ContestResult[], DateTime>>)typeof(TournamaniaPopupController)
                .GetField("_tournamentsTask", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(made);
            Assert.True(RunPastTheLobbysArt(() => contests.IsCompleted));
            var daily = contests.Result.Item1.Single(c => c.contestListEntity.type == ContestListType.Daily);
            Assert.Equal(new[] { 1, 2, 3 }, daily.contestListEntity.gameSubtypeId);
            Assert.Equal(TimeSpan.FromHours(6).TotalMilliseconds, daily.contestListEntity.ttf);
            Assert.IsType<TournamaniaService>(authenticated.Resolve<ITournamaniaService>());
            Assert.Equal(3, contests.Result.Item1.Single(c => c.contestListEntity.type == ContestListType.Weekly).contestListEntity.fromLevel);
            // the remote resources the load ran have taken the machines on their own thread before the device goes
            authenticated.ResolveNamed<ThreadWithContext>("RemoteResourceManagerSync").Send(() => { });
        }
    }
}
