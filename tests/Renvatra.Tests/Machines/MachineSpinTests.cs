/*
 * Each test gets a fresh lobby and opens machine 1 in its constructor, because xUnit builds a new
 * instance per test. It then makes start, spin, mini-game and bonus calls through the resolved
 * IGameApi and compares each answer with the state the stub server recorded for the same user and
 * machine. Most spins go through SpinAtTheFirstBet. SpinUntil repeats a spin, up to the shell's
 * 500 tries, until the server's own draw gives the case a test needs; if that case never comes,
 * the test fails.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using Autofac;
using BRITEVEX.Machines;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.API.Model.Game;
using Renvatra.Stubs.Server;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // A machine's start and spins through the game API the machine's game scope gives (the scope the root opens for a machine
    // from the lobby, with MachineGameController built in it), against stubs/Server: what the client reads of each answer is
    // what the server recorded.
    [Collection("Android device")]
    public class MachineSpinTests : MachineShell
    {
        private const int GameId = 1;
        /// <summary>
        /// Cells of a view are numbered row by row across the 5 reels, as index = row * Reels +
        /// reel: row 2, reel 3 gives 13, and 13 % 5 = 3 and 13 / 5 = 2 recover the reel and row.
        /// </summary>
        private const int Reels = 5;
        private readonly IGameApi _api;

        public MachineSpinTests()
        {
            LoadTheLobby();
            _api = Open(GameId).Resolve<IGameApi>();
            // Pins the provider type the game scope resolves, so every test here exercises
            // GameApiOreProvider and no other IGameApi.
            Assert.IsType<GameApiOreProvider>(_api);
        }

        private Task<SpinResponseEx> SpinAtTheFirstBet()
        {
            // Bet id 0 at the server's first bet value on 20 lines, and a total of that value
            // times 20, e.g. 10 per line gives 200.
            return _api.Spin(GameId, 0, GameServer.BetValues[0], 1, 1, 20, GameServer.BetValues[0] * 20);
        }

        private SpinResponseEx Spin()
        {
            // A single answer at the first bet, for tests that spin once after finding their case.
            return Run(SpinAtTheFirstBet);
        }

        private SpinResponseEx SpinUntil(Func<SpinResponseEx, bool> seen)
        {
            // Searches at the same first bet that Spin uses, so a found free-spin or bonus state
            // continues on the next Spin.
            return SpinUntil(seen, SpinAtTheFirstBet);
        }

        [Fact]
        public void A_started_machine_spins_at_its_bet_and_the_client_reads_the_servers_stops_win_and_balance()
        {
            var start = Run(() => _api.StartGame(GameId, 0));
            // The start gives the whole strips as SpinedReels, one entry per strip position, and
            // it offers every payline.
            Assert.Equal(GameServer.StripLength, start.SpinedReels.Count);
            Assert.Equal(GameServer.Paylines.Length, start.Bet.Lines);
            var bet = start.Bet;

            // Free spins are excluded so that the win, the balance and the bet compared below come
            // from a plain paid spin.
            var paid = SpinUntil(s => s.WinLines.Any(l => l.LineIndex > 0) && s.FreeSpins.Count == 0,
                () => _api.Spin(GameId, bet.BetId, bet.BetValue, 1, 1, bet.Lines, bet.BetValue * bet.Lines));

            var machine = _host.Server.MachineOf(UserId, GameId);
            var player = _host.Server.PlayerOf(UserId);
            // The client's ViewReels is reel by reel while the server's View is row by row, so
            // ViewReels[reel] must be each server row's cell at that reel.
            Assert.Equal(Enumerable.Range(0, Reels).Select(reel => machine.View.Select(row => row[reel])), paid.ViewReels);
            Assert.Equal(machine.LastWin, paid.WinAmount);
            // The balance and level the client reads come from the server after this spin, not
            // from the client's own arithmetic.
            Assert.Equal(player.Balance, paid.UserStatus.Balance);
            Assert.Equal(player.Level, paid.UserStatus.Level);
            Assert.Equal(bet.BetValue, paid.Bet.BetValue);
            // a payline's cells hold its symbol, read back through the client's reels
            var line = paid.WinLines.First(l => l.LineIndex > 0);
            // LineIndex counts paylines from 1, and 0 is taken by the scatter line, so payline n
            // is Paylines[n - 1].
            var rows = GameServer.Paylines[line.LineIndex - 1];
            // Each winning icon must sit at its payline's row for that reel: a line with rows 1,
            // 1, 1 over three reels gives cells 5, 6 and 7.
            Assert.Equal(Enumerable.Range(0, line.IconsIndexes.Count).Select(reel => rows[reel] * Reels + reel), line.IconsIndexes);
            // Decoded back through the client's reels, every cell of the paying line holds the
            // same symbol.
            Assert.Single(line.IconsIndexes.Select(i => paid.ViewReels[i % Reels][i / Reels]).Distinct());
        }

        [Fact]
        public void A_bet_or_lines_count_the_machine_does_not_offer_is_refused_and_costs_nothing()
        {
            var balance = _host.Server.PlayerOf(UserId).Balance;

            // Bet id 99 is not one the machine offers, and the next call asks for one line more
            // than the paylines.
            var bet = Record.Exception(() => Run(() => _api.Spin(GameId, 99, 0, 1, 1, 20, 0)));
            var lines = Record.Exception(() => Run(() => _api.Spin(GameId, 0, GameServer.BetValues[0], 1, 1, GameServer.Paylines.Length + 1, 0)));

            Assert.Equal(GameServer.InvalidBet, Assert.IsAssignableFrom<ApiResponseException>(bet).ErrorCode);
            Assert.Equal(GameServer.InvalidBet, Assert.IsAssignableFrom<ApiResponseException>(lines).ErrorCode);
            // Both refusals leave the balance unchanged, and the player's spin count stays 0, so a
            // refused spin is not counted.
            Assert.Equal(balance, _host.Server.PlayerOf(UserId).Balance);
            Assert.Equal(0, _host.Server.PlayerOf(UserId).Spins);
        }

        [Fact]
        public void On_a_double_experience_day_a_spin_gives_its_bet_times_the_promotions_multiplier_in_experience()
        {
            var day = DateTime.UtcNow;
            // Walks back one day at a time from today until the server's promotion for that day is
            // the experience multiplier.
            while (GameServer.DayPromotion(day) != GameServer.MultiplyXpPromotion)
            {
                day = day.AddDays(-1);
            }
            // Fixing the server clock on that day makes the promotion and the spin below both
            // happen on it.
            _host.Server.Clock = () => day;
            // Single requires exactly one active promotion on that day.
            var promotion = Run(() => _lobby.Resolve<LobbyApi>().GetAllActivePromotions()).Single();
            Assert.Equal(GamePromotion.MultiplyXp, promotion.id);

            var spin = Spin();

            // A fresh player's experience after one spin is the bet times the lines times the
            // multiplier: 10 on 20 lines at a multiplier of 2 gives 400.
            Assert.Equal(spin.Bet.BetValue * spin.Bet.Lines * promotion.GetData<MultiplyXpData>().multiplier, spin.UserStatus.Experience);
        }

        [Fact]
        public void Three_scatters_start_free_spins_that_cost_nothing()
        {
            // A spin that begins free spins without opening the mini bonus.
            var begin = SpinUntil(s => s.FreeSpins.IsBegin && !s.IsMiniBonus);

            var scatter = begin.WinLines.Single(l => l.IsScatter);
            Assert.Equal(0, scatter.LineIndex);
            Assert.All(scatter.IconsIndexes, i => Assert.Equal(GameServer.ParamsOf(GameId).Scatter, begin.ViewReels[i % Reels][i / Reels]));
            // IsScatter stays false here; it is set on the spin that opens the mini game.
            Assert.False(begin.IsScatter);
            Assert.Equal(GameServer.FreeSpinsWon, begin.FreeSpins.Count);
            Assert.Equal(GameServer.FreeSpinsWon, begin.TotalFreeSpins);

            var free = Spin();
            // A free spin takes no bet, so the balance only grows by that spin's win.
            Assert.Equal(begin.UserStatus.Balance + free.WinAmount, free.UserStatus.Balance);
            // The count left that the client reads matches what the server keeps for the machine.
            Assert.Equal(_host.Server.MachineOf(UserId, GameId).FreeSpinsLeft, free.FreeSpins.Count);
        }

        [Fact]
        public void Four_scatters_open_the_scatter_mini_game_whose_pick_gives_its_free_spins()
        {
            var spin = SpinUntil(s => s.IsMiniBonus && s.FreeSpins.Count == 0);
            // Only the spin that opens the mini game carries IsScatter.
            Assert.True(spin.IsScatter);

            // Picks position 2 without a cheat, so the win must be the third of the possible wins.
            var won = Run(() => _api.SpinMiniGameWin(GameId, SpinCheat.None, 2));

            // The offered wins are the server's mini-game free-spin counts, in any order.
            Assert.Equal(GameServer.MiniGameFreeSpins.Select(n => (double)n).OrderBy(n => n), won.PossibleWins.OrderBy(n => n));
            Assert.Equal(won.PossibleWins[2], won.WinFreeSpinsCount);
            // The next spin uses one of the won free spins, so one fewer is left.
            Assert.Equal(won.WinFreeSpinsCount - 1, Spin().FreeSpins.Count);
        }

        [Fact]
        public void Three_bonus_symbols_start_the_machines_bonus_game_which_pays_its_picks()
        {
            var spin = SpinUntil(s => s.IsBonus);
            // A restart after the bonus was won still reports the bonus as pending.
            Assert.True(Run(() => _api.StartGame(GameId, 0)).IsBonus);

            var bonus = Run(() => _api.StartBonusGame(GameId, false, 0));
            Assert.Equal(BonusState.Open, bonus.GetState());
            double won = 0;
            var step = bonus;
            // Each step chooses option 1 under the bonus's unique id and adds that step's amount,
            // until the bonus is no longer Open.
            while (step.GetState() == BonusState.Open)
            {
                step = Run(() => _api.BonusChoose(GameId, 1, bonus.bonusUniqueId));
                won += step.amount;
            }

            // The last step reports the server's round count and a total equal to the sum of all
            // the picks.
            Assert.Equal(GameServer.BonusRounds, step.bonusRound);
            Assert.Equal(won, step.totalWin);
            // The picks are paid onto the balance the triggering spin left, and the server keeps
            // no bonus for the machine afterwards.
            Assert.Equal(spin.UserStatus.Balance + won, _host.Server.PlayerOf(UserId).Balance);
            Assert.Null(_host.Server.MachineOf(UserId, GameId).Bonus);
            // the bonus game's win against the bet it was won at: a big win from ten times the bet
            Assert.Equal(won >= step.totalbet * GameServer.BigWinTimes, step.GetWinType() != WinType.Normal);
        }
    }
}
