/*
 * Tests three machine pieces: the free spins retrigger commands, the scene resource path chosen
 * through MachinesSceneResourceAttribute, and MachinesViewContext's lock events when it is built
 * through Autofac.
 */
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.UI;
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame.ReelNetAPI;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class MachineFeatureTests
    {
        /// <summary>
        /// A spin answer with only the free spins left and the total free spins set.
        /// </summary>
        static SpinResponseEx FreeSpinResponse(int left, int total) =>
            new SpinResponseEx { FreeSpins = new FreeSpin { Count = left }, TotalFreeSpins = total };

        [Fact]
        public void A_retrigger_in_free_spins_is_detected_and_its_won_spins_count_back_the_one_just_spent()
        {
            var previous = FreeSpinResponse(left: 3, total: 10);
            var retrigger = FreeSpinResponse(left: 12, total: 20); // 3 - 1 spent + 10 won
            var countedDown = FreeSpinResponse(left: 2, total: 10);

            var detector = new IsAdditionalFreeSpinsDetectorCommand(retrigger, previous);
            detector.Execute();
            // The predicate passed here accepts any positive quantity.
            var won = new CalculateFreeSpinsWonCommand(retrigger, previous, quantity => quantity > 0);
            won.Execute();
            var plain = new IsAdditionalFreeSpinsDetectorCommand(countedDown, previous);
            plain.Execute();
            var noneWon = new CalculateFreeSpinsWonCommand(countedDown, previous, quantity => quantity > 0);
            noneWon.Execute();

            Assert.True(detector.Result);
            // Won spins: 12 left now, minus the 3 - 1 = 2 expected without a retrigger, gives 10,
            // which matches the total's rise from 10 to 20.
            Assert.Equal(10, won.Result);
            Assert.False(plain.Result);
            // Going from 3 to 2 is just the one spin spent, so nothing was won and no retrigger is
            // detected.
            Assert.Equal(0, noneWon.Result);
        }

        /// <summary>
        /// No path or version is given, so the test expects the creator's path and version V3.
        /// </summary>
        [MachinesSceneResource]
        class PopupOnCreatorsPath { }

        /// <summary>
        /// A path and version are given, and they win over what the creator passes.
        /// </summary>
        [MachinesSceneResource("slot/popups/freespins/scene.object", SceneVersion.V1)]
        class PopupOnItsOwnPath { }

        [Fact]
        public void A_machine_popup_declared_without_a_path_is_loaded_from_the_path_its_creator_passes()
        {
            var passed = ResourceMetadataUtils.GetResourceMetadata<MachinesSceneResourceAttribute>(typeof(PopupOnCreatorsPath), "popups/scatter/scene.object");
            var own = ResourceMetadataUtils.GetResourceMetadata<MachinesSceneResourceAttribute>(typeof(PopupOnItsOwnPath), "popups/scatter/scene.object");

            Assert.Equal("popups/scatter/scene.object", passed.Path);
            Assert.Equal(SceneVersion.V3, passed.Version);
            Assert.Equal("slot/popups/freespins/scene.object", own.Path);
            Assert.Equal(SceneVersion.V1, own.Version);
        }

        [Fact]
        public async Task The_machine_view_context_tells_when_a_lock_is_taken_and_when_it_is_given_back()
        {
            // as the machines composition module registers it
            var builder = new ContainerBuilder();
            builder.RegisterInstance(new NavigationStack());
            // ExternallyOwned leaves disposing the context to the caller rather than the
            // container; NavigationStack is registered as its dependency.
            builder.RegisterType<MachinesViewContext>().ExternallyOwned();
            using (var container = builder.Build())
            {
                // Autofac builds the Factory delegate from the registration, and the node is
                // passed on each call.
                var context = container.Resolve<MachinesViewContext.Factory>()(new ContainerNode(null));
                int locked = 0, unlocked = 0;
                context.ContextLocked += () => locked++;
                context.ContextUnlocked += () => unlocked++;

                // Lock returns a handle, and taking it raises ContextLocked once.
                var held = await context.Lock();
                Assert.True(context.IsLocked);
                Assert.Equal((1, 0), (locked, unlocked));

                // Disposing the handle gives the lock back and raises ContextUnlocked once.
                held.Dispose();
                Assert.False(context.IsLocked);
                Assert.Equal((1, 1), (locked, unlocked));
            }
        }
    }
}
