// Stand-in for the game's servers: the machines' rules on the main server (START_GAME, SPIN, free spins, big and mega
// wins, the bonus game and the scatter mini game), answered in the form the client's Ore providers read. Each machine
// (game_id) has its own reel strips, one a reel of its shape (GameServer.Machines.cs), drawn from its id; a spin's stops
// are drawn per request, its pays come from the bet and the lines played. Each player's state on each machine (its last
// reels, free spins, open bonus game) is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        // The rules: a machine's paying symbols pay on the paylines; three of its scatters anywhere start FreeSpinsWon free
        // spins, four or more the scatter mini game (the player picks the free spins); three of its bonus symbols start the
        // bonus game.
        public const int StripLength = 24;
        public const int FreeSpinsWon = 10;
        public static readonly int[] MiniGameFreeSpins = { 5, 10, 20 };
        public const int BonusRounds = 3;
        public const int BonusPicks = 5;
        public const int BigWin = 101;
        public const int MegaWin = 103;
        public const double BigWinTimes = 10;
        public const double MegaWinTimes = 25;
        // The server's answer when there is no bonus (or scatter mini game) to play: the client's "bonus already played".
        public const long BonusAlreadyPlayed = 5;
        // The server's answer to a bet id or lines count the machine doesn't offer (value chosen: no file gives it; the
        // client reads it as any server error, as -7 for a balance too small).
        public const long InvalidBet = -4;

        // The paylines: the row on each reel, payline 1 first. A machine of another shape plays them over its top three
        // rows on its own reels (a sixth reel takes the fifth's row).
        public static readonly int[][] Paylines =
        {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 1, 2, 1, 0 }, new[] { 2, 1, 0, 1, 2 },
            new[] { 0, 0, 1, 2, 2 }, new[] { 2, 2, 1, 0, 0 }, new[] { 1, 0, 0, 0, 1 }, new[] { 1, 2, 2, 2, 1 }, new[] { 1, 0, 1, 2, 1 },
            new[] { 1, 2, 1, 0, 1 }, new[] { 0, 1, 0, 1, 0 }, new[] { 2, 1, 2, 1, 2 }, new[] { 0, 1, 1, 1, 0 }, new[] { 2, 1, 1, 1, 2 },
            new[] { 1, 1, 0, 1, 1 }, new[] { 1, 1, 2, 1, 1 }, new[] { 0, 0, 2, 0, 0 }, new[] { 2, 2, 0, 2, 2 }, new[] { 0, 2, 0, 2, 0 }
        };

        private readonly Dictionary<string, Machine> _machines = new Dictionary<string, Machine>();

        // One player's state on one machine.
        public class Machine
        {
            public int GameId;
            // The reels in view, row by row (View[row][reel]), and the last spin's win.
            public int[][] View;
            public double LastWin;
            public int BetId;
            public int Lines = Paylines.Length;
            public int FreeSpinsLeft;
            public int FreeSpinsTotal;
            public double FreeSpinsWin;
            public bool MiniGameOpen;
            public BonusGame Bonus;
        }

        public class BonusGame
        {
            public int Id;
            public double TotalBet;
            public int Round;
            public double Win;
            public readonly List<object> Steps = new List<object>();
        }

        public Player PlayerOf(string userId)
        {
            lock (_lock)
            {
                return _players.TryGetValue(userId, out var player) ? player : null;
            }
        }

        public Machine MachineOf(string userId, int gameId)
        {
            lock (_lock)
            {
                return _machines.TryGetValue(userId + ":" + gameId, out var machine) ? machine : null;
            }
        }

        private Machine MachineOf(Player player, int gameId)
        {
            var key = player.UserId + ":" + gameId;
            if (!_machines.TryGetValue(key, out var machine))
            {
                machine = new Machine { GameId = gameId, View = ViewAt(ParamsOf(gameId), Strips(gameId), new int[ParamsOf(gameId).Reels]) };
                _machines[key] = machine;
            }
            return machine;
        }

        // The machine's commands (null for another command).
        private string MachineCommand(Player player, Dictionary<string, string> request)
        {
            var machine = MachineOf(player, GetInt(request, "game_id"));
            switch (Get(request, "cmd"))
            {
                case "START_GAME":
                    var strips = Strips(machine.GameId);
                    return MainResult(new
                    {
                        user_bet = UserBet(player, machine, null),
                        bets_info = BetValues.Select((value, i) => new { id = i, value, level_id = 0 }).ToDictionary(b => b.id.ToString(), b => (object)b),
                        lines_count = Paylines.Length,
                        is_user_has_bonus = machine.Bonus != null,
                        // the strips as the client reads them: one list a strip position, across the reels
                        reels_to_spin = Enumerable.Range(0, StripLength).Select(i => strips.Select(strip => strip[i]).ToArray()).ToArray(),
                        multiplier = 1
                    });
                case "SPIN":
                    return Spin(player, machine, request);
                case "START_BONUS_GAME":
                    return machine.Bonus == null ? MainError(BonusAlreadyPlayed, "no bonus game")
                        : MainResult(BonusStep(machine.Bonus, 0, 0, null, Get(request, "restore_bi") != null && machine.Bonus.Steps.Count > 0));
                case "BONUS_ACTION_PROCESS":
                    return BonusAction(player, machine, request);
                case "BONUS_GAME_RESTORE_IGNORED":
                    return IgnoreBonus(player, machine);
                case "GET_SPIN_MINI_GAME_WIN":
                    return SpinMiniGameWin(player, machine, request);
                default:
                    return null;
            }
        }

        // A machine's strips: its paying symbols drawn from its id, with about as many of its scatters over the reels as
        // show one a spin (the first reels holding the most), evenly spaced, and a bonus symbol halfway after each: never two
        // scatters or two bonus symbols in one reel's view, and a free spin wins less than one free spin on average.
        private static int[][] Strips(int gameId)
        {
            var shape = ParamsOf(gameId);
            var symbols = shape.Symbols;
            var random = new Random(Seed("strips:" + gameId));
            var strips = new int[shape.Reels][];
            var count = (StripLength + shape.Rows - 1) / shape.Rows;
            for (var reel = 0; reel < shape.Reels; reel++)
            {
                var strip = Enumerable.Range(0, StripLength).Select(_ => symbols[random.Next(symbols.Length)]).ToArray();
                var onReel = count / shape.Reels + (reel < count % shape.Reels ? 1 : 0);
                var step = StripLength / Math.Max(1, onReel);
                var first = random.Next(step / 2);
                for (var i = 0; i < onReel; i++)
                {
                    strip[first + i * step] = shape.Scatter;
                    if (shape.Bonus >= 0)
                    {
                        strip[first + i * step + step / 2] = shape.Bonus;
                    }
                }
                strips[reel] = strip;
            }
            return strips;
        }

        private static int[][] ViewAt(MachineParams shape, int[][] strips, int[] stops)
        {
            return Enumerable.Range(0, shape.Rows)
                .Select(row => Enumerable.Range(0, shape.Reels).Select(reel => strips[reel][(stops[reel] + row) % StripLength]).ToArray()).ToArray();
        }

        // A spin: the bet (bet_id's value times lines_count) is taken, unless it is a free spin (played at the bet that
        // won it); a bet id or lines count the machine doesn't offer is refused. The stops are drawn from a generator seeded
        // by the request. A line pays when three or more equal paying symbols run along it from the left: bet value x the
        // symbol's place among the machine's paying symbols (1 first) x run length.
        private string Spin(Player player, Machine machine, Dictionary<string, string> request)
        {
            var isFreeSpin = machine.FreeSpinsLeft > 0;
            if (!isFreeSpin)
            {
                var betId = GetInt(request, "bet_id");
                var lines = GetInt(request, "lines_count");
                if (betId < 0 || betId >= BetValues.Length || lines < 1 || lines > Paylines.Length)
                {
                    return MainError(InvalidBet, "no such bet");
                }
                machine.BetId = betId;
                machine.Lines = lines;
                machine.FreeSpinsTotal = 0;
                machine.FreeSpinsWin = 0;
            }
            var betValue = BetValues[machine.BetId];
            var totalBet = betValue * machine.Lines;
            if (!isFreeSpin && player.Balance < totalBet)
            {
                return MainError(NotEnoughCoins, "not enough coins");
            }
            player.Spins++;
            var random = new Random(Seed(player.UserId + ":" + player.Spins + ":" + machine.GameId));
            var shape = ParamsOf(machine.GameId);
            var symbols = shape.Symbols;
            var view = ViewAt(shape, Strips(machine.GameId), Enumerable.Range(0, shape.Reels).Select(_ => random.Next(StripLength)).ToArray());
            var winLines = new List<object>();
            double win = 0;
            for (var line = 0; line < machine.Lines; line++)
            {
                var rows = Enumerable.Range(0, shape.Reels).Select(reel => Paylines[line][Math.Min(reel, Paylines[line].Length - 1)]).ToArray();
                var symbol = view[rows[0]][0];
                var run = 1;
                while (run < shape.Reels && view[rows[run]][run] == symbol)
                {
                    run++;
                }
                if (run >= 3 && symbols.Contains(symbol))
                {
                    var amount = betValue * (Array.IndexOf(symbols, symbol) + 1) * run;
                    win += amount;
                    winLines.Add(new { line_id = line + 1, amount, icons = Enumerable.Range(0, run).Select(reel => rows[reel] * shape.Reels + reel).ToArray(), is_scatter = false, is_bonus = false });
                }
            }
            var scatters = Cells(view, shape.Scatter);
            var bonuses = Cells(view, shape.Bonus);
            var isScatter = scatters.Length >= 3;
            if (isScatter)
            {
                win += totalBet;
                winLines.Add(new { line_id = 0, amount = totalBet, icons = scatters, is_scatter = true, is_bonus = false });
            }
            if (bonuses.Length >= 3)
            {
                winLines.Add(new { line_id = 0, amount = 0.0, icons = bonuses, is_scatter = false, is_bonus = true });
                machine.Bonus = new BonusGame { Id = Seed(player.UserId + ":bonus:" + player.Spins) & int.MaxValue, TotalBet = totalBet };
            }

            if (isFreeSpin)
            {
                machine.FreeSpinsLeft--;
                machine.FreeSpinsWin += win;
            }
            else
            {
                player.Balance -= totalBet;
                player.PiggyBank += totalBet * Player.PiggyBankShare;
                player.AddExperience(Experience(totalBet, Clock()));
            }
            var isMiniBonus = scatters.Length > 3;
            if (isMiniBonus)
            {
                machine.MiniGameOpen = true;
            }
            else if (isScatter)
            {
                machine.FreeSpinsLeft += FreeSpinsWon;
                machine.FreeSpinsTotal += FreeSpinsWon;
            }
            player.Balance += win;
            AddContestScore(player, machine.GameId, win);
            machine.View = view;
            machine.LastWin = win;

            var bet = UserBet(player, machine, winLines);
            bet["win_amount"] = win;
            bet["is_scatter"] = isScatter;
            bet["isMiniBonus"] = isMiniBonus;
            bet["is_bonus"] = bonuses.Length >= 3;
            bet["bonus_number"] = bonuses.Length >= 3 ? 1 : 0;
            // the free spins' last spin is judged by the free spins' total
            bet["winTypes"] = WinTypes(isFreeSpin && machine.FreeSpinsLeft == 0 ? machine.FreeSpinsWin : win, totalBet);
            return MainResult(new { user_bet = bet, app_msg = false });
        }

        // The cells (row * reels + reel) that show the symbol.
        private static int[] Cells(int[][] view, int symbol)
        {
            var reels = view[0].Length;
            return Enumerable.Range(0, view.Length * reels).Where(cell => view[cell / reels][cell % reels] == symbol).ToArray();
        }

        private static int[] WinTypes(double win, double totalBet)
        {
            return win >= totalBet * MegaWinTimes ? new[] { MegaWin } : win >= totalBet * BigWinTimes ? new[] { BigWin } : new int[0];
        }

        // The bet as START_GAME and SPIN answer it: the reels by row, the bet, the free spins and the player's score.
        private Dictionary<string, object> UserBet(Player player, Machine machine, List<object> winLines)
        {
            var inFreeSpins = machine.FreeSpinsLeft > 0 || machine.FreeSpinsTotal > 0;
            return new Dictionary<string, object>
            {
                ["bet"] = new { id = machine.BetId, value = BetValues[machine.BetId], level_id = 0 },
                ["lines_count"] = machine.Lines,
                ["multiplier"] = 1,
                ["view_reels"] = Enumerable.Range(0, machine.View.Length).ToDictionary(row => row.ToString(), row => machine.View[row]),
                ["win_lines"] = (winLines ?? new List<object>()).Select((line, i) => new { i, line }).ToDictionary(p => p.i.ToString(), p => p.line),
                ["current_free_spin"] = machine.FreeSpinsLeft,
                ["total_free_spins"] = inFreeSpins ? machine.FreeSpinsTotal : 0,
                ["free_spins_amount"] = inFreeSpins ? machine.FreeSpinsWin : 0,
                ["piggyBankBalance"] = player.PiggyBank,
                ["score_info"] = new
                {
                    level = player.Level,
                    balance = player.Balance,
                    experience = player.Experience,
                    next_level_experience = player.NextLevelExperience,
                    prev_level_experience = player.PreviousLevelExperience
                }
            };
        }

        // A pick in the bonus game: the picks' prizes are drawn per round, the chosen one is won; after the last round
        // the game closes (bonus_state 1) and its win is paid.
        private string BonusAction(Player player, Machine machine, Dictionary<string, string> request)
        {
            var bonus = machine.Bonus;
            if (bonus == null || bonus.Id != GetInt(request, "bonus_uid"))
            {
                return MainError(BonusAlreadyPlayed, "no bonus game");
            }
            var random = new Random(Seed(player.UserId + ":bonus:" + bonus.Id + ":" + bonus.Round));
            var icons = Enumerable.Range(0, BonusPicks).Select(_ => (int)bonus.TotalBet * random.Next(1, 6)).ToArray();
            var choose = Math.Max(0, Math.Min(BonusPicks - 1, GetInt(request, "choose")));
            bonus.Round++;
            bonus.Win += icons[choose];
            if (bonus.Round >= BonusRounds)
            {
                player.Balance += bonus.Win;
                machine.Bonus = null;
            }
            var step = BonusStep(bonus, choose, icons[choose], icons, false);
            bonus.Steps.Add(step);
            return MainResult(step);
        }

        private string IgnoreBonus(Player player, Machine machine)
        {
            var bonus = machine.Bonus;
            if (bonus == null)
            {
                return MainError(BonusAlreadyPlayed, "no bonus game");
            }
            player.Balance += bonus.Win;
            machine.Bonus = null;
            return MainResult(BonusStep(bonus, 0, 0, null, false));
        }

        private static Dictionary<string, object> BonusStep(BonusGame bonus, int choose, double amount, int[] icons, bool withHistory)
        {
            var closed = bonus.Round >= BonusRounds;
            var step = new Dictionary<string, object>
            {
                ["bonus_uid"] = bonus.Id,
                ["bonus_state"] = closed ? 1 : 0,
                ["bonus_round"] = bonus.Round,
                ["bonus_level"] = bonus.Round,
                ["user_selection"] = choose,
                ["icons"] = icons,
                ["amount"] = amount,
                ["level_amount"] = amount,
                ["win_amount"] = bonus.Win,
                ["total_bet"] = bonus.TotalBet,
                ["multiplier"] = 1,
                ["winTypes"] = closed ? WinTypes(bonus.Win, bonus.TotalBet) : new int[0]
            };
            if (withHistory)
            {
                step["bonus_step_history"] = bonus.Steps.ToArray();
            }
            return step;
        }

        // The scatter mini game: the free spins behind each pick are drawn per request; the chosen ones are won.
        private string SpinMiniGameWin(Player player, Machine machine, Dictionary<string, string> request)
        {
            if (!machine.MiniGameOpen)
            {
                return MainError(BonusAlreadyPlayed, "no scatter mini game");
            }
            var random = new Random(Seed(player.UserId + ":minigame:" + player.Spins));
            var possibleWins = MiniGameFreeSpins.OrderBy(_ => random.Next()).ToArray();
            var won = possibleWins[Math.Max(0, Math.Min(possibleWins.Length - 1, GetInt(request, "choose")))];
            machine.MiniGameOpen = false;
            machine.FreeSpinsLeft += won;
            machine.FreeSpinsTotal += won;
            // answered plain: the answer is the result, with its service inside
            return Json(new
            {
                bet = BetValues[machine.BetId] * machine.Lines,
                lines_count = machine.Lines,
                free_spins_count = won,
                multiplier = 1,
                piggyBankBalance = player.PiggyBank,
                possible_wins = possibleWins,
                winType = 0,
                winTypes = new int[0],
                service = new { code = 0 }
            });
        }
    }
}
