using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.Infra;
using ReelsEngine.BaseGame.StateMachine.States;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // A machine's popups after a spin (EndSpinCompositeEventHandlerComponent: five in a row, mega win, piggy bank, level up)
    // are the handlers of a CompositeEventHandlerComponent, taken from the machine's scope and shown one after another.
    public class SpinEndPopupQueueTests
    {
        private abstract class Popup : SlotComponentBase, IEventHandler
        {
            public readonly List<string> Shown;
            public TaskCompletionSource<bool> Closed = new TaskCompletionSource<bool>();
            protected Popup(List<string> shown) { Shown = shown; }
            public Task HandleEvent(SpinResponseEx current, SpinResponseEx previous) { Shown.Add(GetType().Name); return Closed.Task; }
        }

        private sealed class FiveInRow : Popup { public FiveInRow(List<string> shown) : base(shown) { } }

        private sealed class LevelUp : Popup { public LevelUp(List<string> shown) : base(shown) { } }

        [Fact]
        public void The_second_popup_after_a_spin_waits_until_the_first_is_closed_and_none_opens_once_the_machine_stopped()
        {
            SynchronizationContext.SetSynchronizationContext(null); // the queue goes on on the thread that closes a popup
            var shown = new List<string>();
            var fiveInRow = new FiveInRow(shown);
            var levelUp = new LevelUp(shown);
            var builder = new ContainerBuilder();
            builder.RegisterInstance(fiveInRow);
            builder.RegisterInstance(levelUp);
            StateParamedAction<SpinResponseEx> stopEntered = null;
            var queue = new CompositeEventHandlerComponent(new ComponentFactory(builder.Build()))
                .Subscribe((machine, handle) => stopEntered = handle, (machine, handle) => stopEntered = null)
                .WithHandler<FiveInRow>().WithHandler<LevelUp>();
            queue.GameEnvironment = new GameEnvironment();
            queue.Initialize();
            queue.Start();

            stopEntered(new SpinResponseEx(), null);
            Assert.Equal(new[] { "FiveInRow" }, shown);
            fiveInRow.Closed.SetResult(true);
            Assert.Equal(new[] { "FiveInRow", "LevelUp" }, shown);

            fiveInRow.Closed = new TaskCompletionSource<bool>();
            stopEntered(new SpinResponseEx(), null);
            queue.Stop(); // the player leaves the machine with the first popup open
            fiveInRow.Closed.SetResult(true);
            Assert.Equal(new[] { "FiveInRow", "LevelUp", "FiveInRow" }, shown);
        }
    }
}
