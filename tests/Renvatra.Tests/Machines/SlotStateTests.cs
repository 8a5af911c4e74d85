/*
 * Checks the ordered key actions SlotStateProviderTool.GetKeyAction gives for a move from one
 * SlotState to another, and that a SlotStateProvider driven by a GameStateMachine restored into
 * free spins ends in RegularFreespins and raises its start events once. The first three tests need
 * only the tool; the last one moves the machine by hand-made frames from Pulse, so the machine
 * advances only when the test calls Frame.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using Renvatra.Tests.EvteroNodes;
using Xunit;
using static BRITEVEX.Machines.Slots.Components.Infra.SlotStateKeyAction;

namespace Renvatra.Tests.Machines
{
    public class SlotStateTests
    {
        // A disposed Platform (other tests) leaves ContextMarshaller dropping the game's events: turn it back on.
        public SlotStateTests() { global::Evtero.ContextMarshaller.Disabled = false; }

        /// <summary>
        /// xUnit makes a new test class instance for each test, so each test gets its own tool.
        /// </summary>
        private readonly SlotStateProviderTool _tool = new SlotStateProviderTool();

        [Fact]
        public void Entering_and_leaving_regular_free_spins_starts_and_stops_both_the_general_and_the_free_spin_actions()
        {
            Assert.Equal(new[] { StartGeneralFreeSpins, StartFreeSpins },
                _tool.GetKeyAction(SlotState.Regular, SlotState.RegularFreespins));
            // Leaving free spins mirrors entering them: BeforeStopFreeSpins comes before
            // StopFreeSpins, and the general stop comes last.
            Assert.Equal(new[] { BeforeStopFreeSpins, StopFreeSpins, StopGeneralFreeSpins },
                _tool.GetKeyAction(SlotState.RegularFreespins, SlotState.Regular));
        }

        [Fact]
        public void Gift_free_spins_start_and_stop_as_gift_spins_not_as_general_ones()
        {
            Assert.Equal(new[] { StartGiftFreeSpins, StartFreeSpins },
                _tool.GetKeyAction(SlotState.Regular, SlotState.GiftFreespins));
            Assert.Equal(new[] { BeforeStopFreeSpins, StopFreeSpins, StopGiftFreeSpins },
                _tool.GetKeyAction(SlotState.GiftFreespins, SlotState.Regular));
        }

        [Fact]
        public void A_respin_inside_free_spins_neither_stops_the_free_spins_nor_restarts_them_when_it_ends()
        {
            // Going into a respin from free spins yields only the respin's start, with no free
            // spin stop among the actions.
            Assert.Equal(new[] { StartGeneralRespin },
                _tool.GetKeyAction(SlotState.RegularFreespins, SlotState.FreespinRespin));
            Assert.Equal(new[] { StopGeneralRespin },
                _tool.GetKeyAction(SlotState.FreespinRespin, SlotState.RegularFreespins));
        }

        /// <summary>
        /// Frame source for the state machine: each Frame call raises FramePulsate with 16 as the
        /// elapsed value.
        /// </summary>
        private sealed class Pulse : IFramePulse
        {
            /// <summary>
            /// The empty default delegate lets Frame raise the event before anything subscribes.
            /// </summary>
            public event Action<float> FramePulsate = delegate { };
            public void Frame() { FramePulsate(16); }
        }

        [Fact]
        public void A_game_restored_into_free_spins_puts_the_provider_into_regular_free_spins_and_starts_them_once()
        {
            var pulse = new Pulse();
            var machine = new GameStateMachine<SpinResponseEx>(new NodeTestGame().Game, pulse, null);
            var provider = new SlotStateProvider(machine);
            var started = new List<string>();
            provider.StartGeneralFreeSpins += r => started.Add("general");
            provider.StartFreeSpins += r => started.Add("free");
            provider.StartGiftFreeSpins += r => started.Add("gift");

            // A start response with 3 free spins stands for a game restored into free spins; the
            // five frames after it give the machine room to move through its states.
            machine.DoStart(new SpinResponseEx { FreeSpins = new FreeSpin { Count = 3 } });
            for (var i = 0; i < 5; i++)
                pulse.Frame();

            Assert.Equal(SlotState.RegularFreespins, provider.State);
            Assert.True(provider.IsRegularFreespins);
            // "general" then "free", each once, and no "gift", since the restored free spins have
            // IsGift unset.
            Assert.Equal(new[] { "general", "free" }, started);
        }
    }
}
