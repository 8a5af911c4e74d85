/*
 * Tests ShowTotalBetInfoPresenter, which writes the total bet to a recording field when it is
 * created and after each bet change of a BetManager subclass. The subclass fixes 20 lines and
 * multiplier 1, so the total is bet value × 20: the bets 0.5, 5 and 50 show as 10, 100 and 1000.
 * With the user at level 5, the level-10 bet is out of reach unless the bets mode is All.
 */
using System.Collections.Generic;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Server.Model;
using Xunit;
using Bet = BRITEVEX.Machines.Bet;

namespace Renvatra.Tests.Machines.BottomPanel
{
    // The bottom panel's total-bet field as the bet manager moves the bet within the bets the player's level opens.
    public class BottomPanelInfoPresenterTests
    {
        /// <summary>
        /// Sets the bets, lines and current lines index directly; index 1 picks 20 lines.
        /// </summary>
        private class Bets : BetManager
        {
            public Bets(GameSession session, params Bet[] bets) : base(session)
            {
                BetsFeatures = bets;
                Lines = new[] { 10, 20 };
                CurrentLinesIndex = 1;
                MultipliersFeatures = new[] { new Multiplier { Id = 1, Value = 1 } };
            }

            /// <summary>
            /// Empty, because the constructor already sets all the state these tests need.
            /// </summary>
            protected override void OnInitialize(BRITEVEX.Machines.Networking.Model.StartGameResponseEx response) { }
        }

        private class TotalBetField : ITotalBetInfoBlock
        {
            /// <summary>
            /// Every SetTotalBet call in order; the first entry comes from the presenter's
            /// constructor.
            /// </summary>
            public readonly List<(double Value, bool Fractional)> Shown = new List<(double, bool)>();
            public void SetTotalBet(double value, bool fractional) { Shown.Add((value, fractional)); }
        }

        private static Bets MachineBets(int level)
        {
            var session = new GameSession(ServerSession.CreateStandalone("7", "token", default(ClientType)), LoginMode.Standalone, false);
            session.SetUser(new GetUserInfoResponse { level = level });
            return new Bets(session,
                new Bet { Id = 1, LevelId = 1, Value = 0.5 },
                new Bet { Id = 2, LevelId = 1, Value = 5 },
                new Bet { Id = 3, LevelId = 10, Value = 50 });
        }

        [Fact]
        public void BetUpWrapsAtTheLevelsMaxBetAndMaxBetStaysWithinIt()
        {
            var bets = MachineBets(5);
            var field = new TotalBetField();
            new ShowTotalBetInfoPresenter(field, bets);

            bets.IncreaseBet();
            bets.IncreaseBet(); // the 50 bet opens at level 10: back to the lowest
            bets.DecreaseBet(); // below the lowest: the level's max
            bets.SetMaxBet();

            // Trace: start at 10, up to 100, up again wraps to 10, down wraps to 100, and max bet
            // stays at 100. The flag is true only for the 0.5 bet.
            Assert.Equal(new[] { (10.0, true), (100.0, false), (10.0, true), (100.0, false), (100.0, false) }, field.Shown);
        }

        [Fact]
        public void AFreeSpinsBetAboveTheLevelIsSetOnlyInAllBetsModeAndComesDownToTheLevelsMaxAfter()
        {
            var bets = MachineBets(5);
            var field = new TotalBetField();
            new ShowTotalBetInfoPresenter(field, bets);

            bets.SetBet(3); // the 50 bet opens at level 10: the bet stays
            bets.SetBetsFeaturesMode(BetsFeaturesMode.All);
            bets.SetBet(3);
            bets.SetBetsFeaturesMode(BetsFeaturesMode.Available);

            // The first SetBet(3) leaves the bet at 0.5, yet the field is written again. In All
            // mode the bet reaches 1000, and back in Available mode it drops to the level's max,
            // 100.
            Assert.Equal(new[] { (10.0, true), (10.0, true), (1000.0, false), (100.0, false) }, field.Shown);
        }

        [Fact]
        public void DisposedPresenterNoLongerFollowsTheBet()
        {
            var bets = MachineBets(5);
            var field = new TotalBetField();
            var presenter = new ShowTotalBetInfoPresenter(field, bets);

            presenter.Dispose();
            bets.SetMaxBet();

            // Only the constructor's entry remains, because the disposed presenter misses
            // SetMaxBet.
            Assert.Single(field.Shown);
        }
    }
}
