using System;
using System.Linq;
using Autofac;
using BRITEVEX.Machines;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // The lobby opens a machine by its game id: MachineGameController takes SlotFactory and MiniGameFactory from the game's
    // scope (MachinesCompositionModule registers them), registers each component type of GetSlotData(id) as its type, base
    // type and aliases, and the mini games' types; MiniGameInitializer takes a mini game as an IMiniGameEngine (old engine)
    // or, through the bonus preloader, as a MiniGameBaseNewEngine.
    public class SlotFactoryReachabilityTests
    {
        [Fact]
        public void Every_machine_id_the_factory_names_gives_a_component_set_the_machine_scope_takes_and_an_unknown_id_fails()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<MachinesCompositionModule>();
            using (var container = builder.Build())
            using (var game = container.BeginLifetimeScope())
            {
                var slots = game.Resolve<SlotFactory>();
                var miniGames = game.Resolve<MiniGameFactory>();
                var ids = Enumerable.Range(1, 1000).Where(slots.IsSupported).ToArray();

                Assert.Equal(115, ids.Length); // the machines SlotFactory.cs names
                foreach (var id in ids)
                {
                    var types = slots.GetSlotData(id).ComponentsTypes.ToArray();
                    Assert.Contains(types, t => t.Type == typeof(CreateSlotComponent));
                    var machine = new ContainerBuilder();
                    foreach (var type in types)
                        machine.RegisterType(type.Type).As(new[] { type.BaseType, type.Type }.Concat(type.AliasTypes).Distinct().ToArray());
                    machine.Build().Dispose(); // fails when a component is not of the base type or alias it stands for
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
}
