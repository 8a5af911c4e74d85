using System;
using System.Reflection;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using BRITEVEX.Arena;
using BRITEVEX.Shared.Common.Model;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // The app shell with a guest's lobby loaded against stubs/Server: the lobby's classes as the "Authenticated" scope
    // gives them, called as the lobby's controllers call them, the app's main thread run until each call ends.
    public abstract class LobbyShell : AppShell
    {
        protected ILifetimeScope _lobby;
        protected GameSession _session;

        protected string UserId => _session.Session.UserId;

        // The guest logged in and the lobby's load started; with untilLoaded, run until the load gives the session the player.
        protected void LoadTheLobby(bool untilLoaded = false)
        {
            // the package has no art: the splash the load shows is a blank scene object
            typeof(SpinnerSplash).GetField("_splash", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(_game.Navigator.Splash, new global::Evtero.Scene.SceneObject(_game));
            _lobby = RunUntilTheLobbyLoads(BuildContainer(), out _);
            _session = _lobby.Resolve<GameSession>();
            Assert.True(!untilLoaded || RunThrough(() => _session.UserInfo != null), "the lobby did not load");
        }

        protected T Run<T>(Func<Task<T>> call)
        {
            var task = call();
            Assert.True(RunThrough(() => task.IsCompleted), "the call did not end in time");
            return task.GetAwaiter().GetResult();
        }

        // Runs the app's main thread until the condition holds; the lobby the root makes after the load has no art (its
        // panels' views find no scene nodes): that step ends, the lobby's services go on.
        private bool RunThrough(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(60);
            while (!condition() && DateTime.UtcNow < until)
            {
                try
                {
                    RunUntil(condition);
                }
                catch (DependencyResolutionException e) when (e.GetBaseException() is NullReferenceException)
                {
                }
            }
            return condition();
        }

        protected void Run(Func<Task> call)
        {
            Run(async () => { await call(); return 0; });
        }
    }
}
