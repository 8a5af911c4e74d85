using System;
using System.Linq;
using Autofac;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // Every machine SlotFactory names, opened as the root opens one (its own "Game" scope, MachineGameController built in it):
    // the controller registers each component type of GetSlotData(id) as its type, base type and aliases, and the mini games'
    // types, and the machine's preloader strategy, components and slot controller are made in that scope; MiniGameInitializer
    // takes a mini game as an IMiniGameEngine (old engine) or, through the bonus preloader, as a MiniGameBaseNewEngine.
    [Collection("Android device")]
    public class SlotFactoryReachabilityTests : MachineShell
    {
        [Fact]
        public void Every_machine_the_factory_names_gets_its_components_in_its_game_scope_and_an_unknown_id_fails()
        {
            LoadTheLobby();
            var slots = _lobby.Resolve<SlotFactory>();
            var miniGames = _lobby.Resolve<MiniGameFactory>();
            var ids = Enumerable.Range(1, 1000).Where(slots.IsSupported).ToArray();

            Assert.Equal(115, ids.Length); // the machines SlotFactory.cs names
            foreach (var id in ids)
            {
                using (var scope = StartGameScope())
                using (BuildMachine(scope, Machine(id)))
                {
                    var types = scope.Resolve<SlotFactory>().GetSlotData(id).ComponentsTypes.ToArray();
                    Assert.Contains(types, t => t.Type == typeof(CreateSlotComponent));
                    foreach (var type in types)
                        Assert.IsType(type.Type, scope.Resolve(type.Type));
                    Assert.NotNull(scope.Resolve<SlotPreloaderStrategy.Factory>()(id, -1));
                    Assert.NotNull(scope.Resolve<SlotController>());
                }
            }
            foreach (var id in Enumerable.Range(1, 1000).Where(miniGames.IsMinigameExists))
            {
                var type = miniGames.GetMinigameType(id);
                Assert.True(slots.IsSupported(id), $"mini game #{id} has no machine");
                Assert.True(typeof(IMiniGameEngine).IsAssignableFrom(type) || typeof(MiniGameBaseNewEngine).IsAssignableFrom(type), type.FullName);
            }
            Assert.Equal("Slot #999 is not implemented", Assert.Throws<NotSupportedException>(() => slots.GetSlotData(999)).Message);
            Assert.Throws<NotImplementedException>(() => miniGames.GetMinigame<IMiniGameEngine>(999));
        }
    }
}
