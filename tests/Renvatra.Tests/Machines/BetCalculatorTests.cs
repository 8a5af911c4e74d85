using BRITEVEX.Machines;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Server.Model;
using Xunit;
using Bet = BRITEVEX.Machines.Bet;

namespace Renvatra.Tests.Machines
{
    // Lowering the total bet to a value (a balance, a chosen total): the highest total the player's level allows not
    // above it, the lines kept unless the caller lets them go down.
    public class BetCalculatorTests
    {
        private class Bets : BetManager
        {
            public Bets(GameSession session) : base(session)
            {
                BetsFeatures = new[]
                {
                    new Bet { Id = 1, LevelId = 1, Value = 0.5 },
                    new Bet { Id = 2, LevelId = 1, Value = 5 },
                    new Bet { Id = 3, LevelId = 10, Value = 50 }
                };
                Lines = new[] { 10, 20 };
                CurrentLinesIndex = 1;
                MultipliersFeatures = new[] { new Multiplier { Id = 1, Value = 1 } };
                SupportedFeatures = BRITEVEX.Machines.Features.Bet | BRITEVEX.Machines.Features.Lines;
            }

            protected override void OnInitialize(BRITEVEX.Machines.Networking.Model.StartGameResponseEx response) { }
        }

        private static Bets LevelFiveBets()
        {
            var session = new GameSession(ServerSession.CreateStandalone("7", "token", default(ClientType)), LoginMode.Standalone, false);
            session.SetUser(new GetUserInfoResponse { level = 5 });
            return new Bets(session);
        }

        [Fact]
        public void LoweringTakesTheHighestTotalNotAboveTheValueAndKeepsTheLinesUnlessAsked()
        {
            var bets = LevelFiveBets();
            var calculator = new BetCalculator(bets);

            calculator.ChangeTotalBetLowerOrEqualThen(60); // 20 lines: 10 or 100
            Assert.Equal(10, bets.TotalBet);
            Assert.Equal(20, bets.CurrentLines);

            calculator.ChangeTotalBetLowerOrEqualThen(60, decreaseLines: true); // 5 x 10 lines
            Assert.Equal(50, bets.TotalBet);

            calculator.ChangeTotalBetLowerOrEqualThen(1); // below every total: the lowest
            Assert.Equal(5, bets.TotalBet);
            Assert.Equal(100, calculator.GetHigherOrEqualTotalBetThen(5000)); // the 50 bet opens at level 10
        }
    }
}
