/*
 * Drives a subclass of the indicator that records every event it handles. In the restore test, it
 * is attached to a running GameStateMachine that is started with a free spins response, and the
 * pulse is then pumped. In the other test, UpdateIndicator is called directly with pairs of
 * current and previous spins, and each pair must raise no event.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using Core.Controllers.Infra.Events;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using Renvatra.Tests.EvteroNodes;
using Xunit;

namespace Renvatra.Tests.Machines.SlotComponents
{
    /// <summary>The free spins indicator (FreeSpinsIndicatorComponent) on a game restored into free spins and on a spin.</summary>
    public class FreeSpinsIndicatorTests
    {
        // A disposed Platform (other tests) leaves ContextMarshaller dropping the game's events: turn it back on.
        public FreeSpinsIndicatorTests() { global::Evtero.ContextMarshaller.Disabled = false; }

        /// <summary>
        /// Each Frame call raises FramePulsate with 16, which moves the machine forward by one
        /// frame.
        /// </summary>
        private sealed class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate = delegate { };
            public void Frame() { FramePulsate(16); }
        }

        private sealed class Indicator : FreeSpinsIndicatorComponent
        {
            public readonly List<IEvent> Events = new List<IEvent>();
            public void Begin(SpinResponseEx current, SpinResponseEx previous) { UpdateIndicator(current, previous); }
            /// <summary>
            /// Records each event and reports it as handled.
            /// </summary>
            protected override bool HandleEvent(IEvent e) { Events.Add(e); return true; }
        }

        /// <summary>
        /// Builds a response in which only the free spins count is set.
        /// </summary>
        private static SpinResponseEx Spin(int count) { return new SpinResponseEx { FreeSpins = new FreeSpin { Count = count } }; }

        [Fact]
        public void A_game_restored_into_free_spins_shows_the_free_spins_left()
        {
            var pulse = new Pulse();
            var machine = new GameStateMachine<SpinResponseEx>(new NodeTestGame().Game, pulse, null);
            var indicator = new Indicator { GameEnvironment = new GameEnvironment { GameStateMachine = machine, SlotState = new SlotStateProvider(machine) } };
            // Initialize hooks the indicator into the machine before it starts.
            indicator.Initialize();

            // Starting with 3 free spins left is the restored state. The loop below runs five
            // frames to let the machine deliver its event.
            machine.DoStart(Spin(3));
            for (var i = 0; i < 5; i++)
                pulse.Frame();

            // Exactly one OnFreeSpinEvent is raised, and its Count is 3.
            var shown = Assert.IsType<OnFreeSpinEvent>(Assert.Single(indicator.Events));
            Assert.Equal(3, shown.Count);
        }

        [Fact]
        public void A_spin_inside_free_spins_or_without_them_does_not_restart_the_indicator()
        {
            var indicator = new Indicator { GameEnvironment = new GameEnvironment() };
            // Three pairs are checked: no free spins with no previous, 4 left after 5, and 4 with
            // no previous spin. None of them raises an event.
            indicator.Begin(Spin(0), Spin(0));
            indicator.Begin(Spin(4), Spin(5));
            indicator.Begin(Spin(4), null);
            Assert.Empty(indicator.Events);
        }
    }
}
