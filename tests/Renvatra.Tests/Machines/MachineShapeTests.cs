using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots;
using Renvatra.Stubs.Server;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // A machine of another shape than 3 rows of 5 reels (340: 4 x 6), opened and played as MachineSpinTests
    // plays one: what the client reads of its start and spins is the server's, in the rows, reels, scatters and bonus
    // symbols of the machine's own SlotParams.
    [Collection("Android device")]
    public class MachineShapeTests : MachineShell
    {
        [Fact]
        public void A_machine_of_another_shape_starts_and_spins_in_its_own_rows_reels_and_symbols()
        {
            const int gameId = 340;
            LoadTheLobby();
            var scope = Open(gameId);
            var api = scope.Resolve<IGameApi>();
            var slot = scope.Resolve<SlotFactory>().GetSlotData(gameId).SlotParameters;
            var reels = slot.SlotColumns;

            var start = Run(() => api.StartGame(gameId, 0));
            // the starting view row by row, the strips a row of the reels for each strip position: the view is the strips' first rows
            var view = _host.Server.MachineOf(UserId, gameId).View;
            Assert.Equal(slot.SlotRows, start.InitialReels.Count);
            Assert.All(start.InitialReels.Concat(start.SpinedReels), row => Assert.Equal(reels, row.Count));
            Assert.Equal<IEnumerable<int>>(view, start.InitialReels);
            Assert.Equal<IEnumerable<int>>(view, start.SpinedReels.Take(slot.SlotRows));

            var bet = start.Bet;
            Func<Task<SpinResponseEx>> spin = () => api.Spin(gameId, bet.BetId, bet.BetValue, 1, 1, bet.Lines, bet.BetValue * bet.Lines);
            var paid = SpinUntil(s => s.WinLines.Any(l => l.LineIndex > 0), spin);
            Assert.Equal(Enumerable.Range(0, reels).Select(reel => _host.Server.MachineOf(UserId, gameId).View.Select(row => row[reel])), paid.ViewReels);
            var line = paid.WinLines.First(l => l.LineIndex > 0);
            Assert.Equal(Enumerable.Range(0, line.IconsIndexes.Count).Select(reel => GameServer.Paylines[line.LineIndex - 1][reel] * reels + reel), line.IconsIndexes);
            var symbol = Assert.Single(line.IconsIndexes.Select(i => paid.ViewReels[i % reels][i / reels]).Distinct());
            Assert.DoesNotContain(symbol, slot.WildIcons.Concat(slot.ScatterIcons).Concat(slot.BonusIcons));

            var scattered = SpinUntil(s => s.WinLines.Any(l => l.IsScatter), spin);
            Assert.All(scattered.WinLines.Single(l => l.IsScatter).IconsIndexes, i => Assert.Contains(scattered.ViewReels[i % reels][i / reels], slot.ScatterIcons));
            var bonus = SpinUntil(s => s.IsBonus, spin);
            Assert.All(bonus.WinLines.Single(l => l.IsBonus).IconsIndexes, i => Assert.Contains(bonus.ViewReels[i % reels][i / reels], slot.BonusIcons));
        }
    }
}
