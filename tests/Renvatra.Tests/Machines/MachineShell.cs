using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Game;
using BRITEVEX.Arena.Init;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared;
using Evtero.Scene.V3;
using Renvatra.Tests.Bootstrap;
using Xunit;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace Renvatra.Tests.Machines
{
    // The app shell after the login, where the root opens a machine: RootController.Process(ArenaController.OpenGameResult)
    // starts the "Game" lifetime scope under the authenticated one and builds MachineGameController in it, whose Initialize
    // opens the machine's package and registers the machine's components in that scope.
    public abstract class MachineShell : LobbyShell
    {
        // The machine of that id as the lobby's games list (lobby/gamesInfo) gives it.
        protected GameModel Machine(int id)
        {
            return _session.Games.All.Single(g => g.GameId == id);
        }

        // The machine of that id opened from the lobby as the root opens it, MachineGameController built in its game scope.
        protected ILifetimeScope Open(int id)
        {
            var game = Machine(id);
            OpenFromTheLobby(game);
            BuildMachine(GameScope, game);
            return GameScope;
        }

        // The root takes the lobby's OpenGameResult (its Redirect, as after the arena completes), which starts the game scope
        // and stops at the loading overlay (the root's async steps end on the app's context, here one that drops their failure).
        private void OpenFromTheLobby(GameModel game)
        {
            var result = new ArenaController.OpenGameResult(_lobby.Resolve<ArenaController>(), game, ArenaRoom.Home);
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new Failures());
            try
            {
                typeof(RootController).GetMethod("Redirect", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ArenaController.ResultBase) }, null)
                    .Invoke(_root, new object[] { result });
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        private sealed class Failures : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    d(state);
                }
                catch (Exception)
                {
                }
            }
        }

        // Spins until the answer shows what is looked for (the stops are the server's own draw).
        protected SpinResponseEx SpinUntil(Func<SpinResponseEx, bool> seen, Func<Task<SpinResponseEx>> spin)
        {
            for (var i = 0; i < 500; i++)
            {
                var answer = Run(spin);
                if (seen(answer))
                {
                    return answer;
                }
            }
            throw new Xunit.Sdk.XunitException("no such spin in 500");
        }

        protected ILifetimeScope GameScope => (ILifetimeScope)Field("_gameScope").GetValue(_root);

        protected ContainerNode RootScene => (ContainerNode)Field("_rootScene").GetValue(_root);

        // The root's next step after its loading overlay (which a blank scene stops): MachineGameController built in the
        // game scope, onto the root's scene.
        protected MachineGameController BuildMachine(ILifetimeScope gameScope, GameModel game)
        {
            var build = _lobby.Resolve<ControllerFactory>().CreateEx<MachineGameController>(gameScope)
                .Set(c => c.GameInfo = game)
                .Set(c => c.ContestId = -1)
                .WithCanvas(RootScene)
                .BuildAsync();
            Assert.True(RunUntil(() => build.IsCompleted), "the machine was not built in time");
            return build.GetAwaiter().GetResult();
        }

        // The root's own StartNewScope("Game").
        protected ILifetimeScope StartGameScope()
        {
            return (ILifetimeScope)typeof(RootController).GetMethod("StartNewScope", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_root, new object[] { "Game" });
        }

        private static FieldInfo Field(string name) => typeof(RootController).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
    }
}
