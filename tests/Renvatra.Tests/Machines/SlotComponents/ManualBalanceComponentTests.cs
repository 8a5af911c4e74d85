using System;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using BRITEVEX.Shared.UserScore.Model;
using BRITEVEX.Shared.UserScore.Service;
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using Renvatra.Tests.EvteroNodes;
using Xunit;
using Bet = BRITEVEX.Machines.Bet;

namespace Renvatra.Tests.Machines.SlotComponents
{
    // The newer balance component form (ManualBalanceComponent over the user score service's balance): a spin's bet
    // comes off the balance as the request goes out, the spin's win is shown on it at the stop, and coins the balance
    // still holds back as its delta are shown before the next request.
    public class ManualBalanceComponentTests
    {
        private sealed class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate = delegate { };
        }

        private sealed class Bets : BetManager
        {
            public Bets() : base(null)
            {
                BetsFeatures = new[] { new Bet { Id = 1, Value = 10 } };
                Lines = new[] { 10 };
                MultipliersFeatures = new[] { new Multiplier { Id = 1, Value = 1 } };
            }

            protected override void OnInitialize(StartGameResponseEx response) { }
        }

        private sealed class Component : ManualBalanceComponent
        {
            public Component(UserScoreService balance) : base(null, balance, new Bets(), null) { }
            public void Request(SpinResponseEx spin) { FlushBalanceDelta(spin, null); SubstractBet(spin, null); }
            public void Stop(SpinResponseEx spin) { AddBalance(spin, null); }
        }

        [Fact]
        public void The_bet_comes_off_the_balance_and_the_win_and_held_back_coins_are_shown_on_it()
        {
            var machine = new GameStateMachine<SpinResponseEx>(new NodeTestGame().Game, new Pulse(), null);
            var balance = new Balance(null);
            balance.SetRealBalance(1000);
            var component = new Component(new UserScoreService(balance, null, null, null))
            {
                GameEnvironment = new GameEnvironment { GameStateMachine = machine, SlotState = new SlotStateProvider(machine) }
            };
            var spin = new SpinResponseEx { UserStatus = new UserStatus { Balance = 1000 }, WinAmount = 250 };

            component.Request(spin);
            Assert.Equal(900, balance.DisplayBalance);
            component.Stop(spin);
            Assert.Equal(1150, balance.DisplayBalance);
            Assert.Equal(1150, balance.RealBalance);

            balance.SetRealBalanceSilent(1650, 500); // coins the server added that are not shown yet
            component.Request(new SpinResponseEx { UserStatus = new UserStatus { Balance = 1650 } });
            Assert.Equal(0, balance.Delta);
            Assert.Equal(1550, balance.DisplayBalance);
        }
    }
}
