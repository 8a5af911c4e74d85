using System;
using System.Linq;
using Autofac;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Slots;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // The lobby's launch of a machine: the arena's OpenGameResult taken by the root, which opens the machine's "Game" scope.
    [Collection("Android device")]
    public class MachineLaunchTests : MachineShell
    {
        [Fact]
        public void A_machine_opened_from_the_lobby_gets_its_game_scope_with_its_components()
        {
            LogIn();
            var game = Machine(1);
            var stop = OpenFromTheLobby(game);

            // the root opens the machine's scope, then stops at its loading overlay: the splash's spinner needs its scene's sprite
            Assert.True(stop != null && IsTheSplashWithoutArt(stop.GetBaseException()), stop?.ToString());
            var scope = GameScope;
            Assert.Equal("Game", scope.Tag);
            BuildMachine(scope, game);
            var components = scope.Resolve<SlotFactory>().GetSlotData(1).ComponentsTypes.ToArray();
            Assert.NotEmpty(components);
            Assert.All(components, c => Assert.IsType(c.Type, scope.Resolve(c.Type)));
            Assert.NotNull(scope.Resolve<SlotPreloaderStrategy.Factory>()(1, -1));
            Assert.NotNull(scope.Resolve<SlotController>());
        }
    }
}
