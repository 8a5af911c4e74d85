// Stand-in for the game's servers, the contest server's calls (Tournamania: LobbyApi's contests/*.do on the
// infrastructure communicator, answered as {result, code}). The server runs a daily and a weekly contest, each on its
// machines from its level; a player's score in a contest is what its spins on those machines win while the contest
// runs. A contest that has ended is settled on the next contest call: its players ranked by score, the first three
// paid their share of the jackpot into their balance and kept in their winnings history.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        // The contest rules: type (the client's ContestListType: 1 daily, 2 weekly), machines, level from, length.
        public static readonly ContestRule[] Contests =
        {
            new ContestRule(1, "Daily Tournament", new[] { 1, 2, 3 }, 1, TimeSpan.FromDays(1)),
            new ContestRule(2, "Weekly Tournament", new[] { 7, 8, 10 }, 3, TimeSpan.FromDays(7))
        };
        public const double JackpotPerPlayer = 10000;
        public const long NoSuchContest = -50;
        public static readonly double[] PrizeShares = { 0.5, 0.3, 0.2 };

        private static readonly DateTime ContestsEpoch = new DateTime(2000, 1, 3, 0, 0, 0, DateTimeKind.Utc); // a Monday

        // contest instance -> player -> score
        private readonly Dictionary<long, Dictionary<string, double>> _contestScores = new Dictionary<long, Dictionary<string, double>>();
        private readonly Dictionary<string, List<ContestWin>> _contestWins = new Dictionary<string, List<ContestWin>>();

        public class ContestRule
        {
            public readonly int Type;
            public readonly string Name;
            public readonly int[] Machines;
            public readonly int FromLevel;
            public readonly TimeSpan Length;

            public ContestRule(int type, string name, int[] machines, int fromLevel, TimeSpan length)
            {
                Type = type;
                Name = name;
                Machines = machines;
                FromLevel = fromLevel;
                Length = length;
            }
        }

        private class ContestWin
        {
            public long ContestId;
            public string Name;
            public int Rank;
            public double Amount;
            public long EndTs;
            public int Players;
            public int[] Machines;
        }

        // The running instance of a contest: its id counts its periods from the epoch (the type in the last digit).
        private static long ContestInstance(int index, DateTime now)
        {
            return (now - ContestsEpoch).Ticks / Contests[index].Length.Ticks * 10 + Contests[index].Type;
        }

        // The contest of an instance (-1: none), and when the instance ends.
        private static int ContestOf(long id)
        {
            return Array.FindIndex(Contests, c => c.Type == id % 10);
        }

        private static DateTime ContestEnd(long id)
        {
            return ContestsEpoch + TimeSpan.FromTicks(Contests[ContestOf(id)].Length.Ticks * (id / 10 + 1));
        }

        // A spin's win counts in each running contest of its machine.
        private void AddContestScore(Player player, int gameId, double win)
        {
            var now = Clock();
            for (var i = 0; i < Contests.Length; i++)
            {
                if (!Contests[i].Machines.Contains(gameId) || player.Level < Contests[i].FromLevel)
                {
                    continue;
                }
                var id = ContestInstance(i, now);
                if (!_contestScores.TryGetValue(id, out var scores))
                {
                    _contestScores[id] = scores = new Dictionary<string, double>();
                }
                scores.TryGetValue(player.UserId, out var score);
                scores[player.UserId] = score + win;
            }
        }

        private List<KeyValuePair<string, double>> Standings(long id)
        {
            return _contestScores.TryGetValue(id, out var scores)
                ? scores.OrderByDescending(s => s.Value).ThenBy(s => s.Key, StringComparer.Ordinal).ToList()
                : new List<KeyValuePair<string, double>>();
        }

        private static double Prize(int rank, int players)
        {
            return rank >= 1 && rank <= PrizeShares.Length ? JackpotPerPlayer * players * PrizeShares[rank - 1] : 0;
        }

        // Every contest that has ended since: ranked, paid, kept in its winners' history.
        private void SettleContests(DateTime now)
        {
            foreach (var id in _contestScores.Keys.ToList())
            {
                var index = ContestOf(id);
                var end = ContestEnd(id);
                if (end > now)
                {
                    continue;
                }
                var standings = Standings(id);
                _contestScores.Remove(id);
                for (var rank = 1; rank <= Math.Min(PrizeShares.Length, standings.Count); rank++)
                {
                    if (!_players.TryGetValue(standings[rank - 1].Key, out var winner))
                    {
                        continue;
                    }
                    var amount = Prize(rank, standings.Count);
                    winner.Balance += amount;
                    if (!_contestWins.TryGetValue(winner.UserId, out var wins))
                    {
                        _contestWins[winner.UserId] = wins = new List<ContestWin>();
                    }
                    wins.Add(new ContestWin
                    {
                        ContestId = id, Name = Contests[index].Name, Rank = rank, Amount = amount, Players = standings.Count,
                        EndTs = new DateTimeOffset(end).ToUnixTimeMilliseconds(), Machines = Contests[index].Machines
                    });
                }
            }
        }

        private string Contest(string method, Dictionary<string, string> request)
        {
            if (UnderMaintenance)
            {
                return Json(new { code = UnderMaintenanceCode });
            }
            var player = SessionPlayer(request);
            if (player == null)
            {
                return Json(new { code = InvalidSession });
            }
            var now = Clock();
            SettleContests(now);
            _contestWins.TryGetValue(player.UserId, out var won);
            won = won ?? new List<ContestWin>();
            switch (method)
            {
                case "get_contests_list.do":
                    return Json(new { code = 0, result = Enumerable.Range(0, Contests.Length).Select(i => ContestResult(i, player, now)).ToArray() });
                case "get_winnings_history.do":
                    return Json(new
                    {
                        code = 0,
                        result = new
                        {
                            totalPrizeWon = won.Sum(w => w.Amount),
                            totalContestWon = won.Count,
                            userId = long.Parse(player.UserId),
                            historyItems = won.Select(w => new
                            {
                                contestInstanceId = w.ContestId, rank = w.Rank, amount = w.Amount, contestEndTs = w.EndTs,
                                contestName = w.Name, totalPlayersCount = w.Players, gameSubType = w.Machines
                            }).ToArray()
                        }
                    });
                case "get_winnings_history_light.do":
                    var since = GetLong(request, "historySinceTsInMillis");
                    return Json(new
                    {
                        code = 0,
                        result = new
                        {
                            userId = long.Parse(player.UserId),
                            historyItemsLight = won.Where(w => w.EndTs > since).Select(w => new
                            {
                                contestInstanceId = w.ContestId, rank = w.Rank, amount = w.Amount, contestEndTs = w.EndTs,
                                contestName = w.Name, totalPlayersCount = w.Players
                            }).ToArray()
                        }
                    });
                case "get_contest_info.do":
                    return ContestInfo(player, GetLong(request, "contestInstanceId"), GetInt(request, "highScoresLimit"), GetInt(request, "nextUsersLimit"), now);
                default:
                    return Json(new { code = UnknownCommand });
            }
        }

        // A running contest as a machine shows it: the player's place, the leaders, the players just above and below, the prizes.
        private string ContestInfo(Player player, long id, int highScoresLimit, int nextUsersLimit, DateTime now)
        {
            var index = ContestOf(id);
            if (index < 0 || ContestInstance(index, now) != id)
            {
                return Json(new { code = NoSuchContest });
            }
            var contest = Contests[index];
            var standings = Standings(id);
            var rank = standings.FindIndex(s => s.Key == player.UserId) + 1;
            Func<int, object> entry = place =>
            {
                _players.TryGetValue(standings[place - 1].Key, out var other);
                return new
                {
                    firstName = "Player " + standings[place - 1].Key, userSnId = standings[place - 1].Key, value = standings[place - 1].Value,
                    rank = place, level = other?.Level ?? 1, userPrize = Prize(place, standings.Count), saImageIndex = 1
                };
            };
            return Json(new
            {
                code = 0,
                result = new
                {
                    userInContest = rank > 0,
                    Id = id,
                    clientContestInfoDto = new
                    {
                        rangeFrom = 1, rangeTo = standings.Count, ttf = (long)(ContestEnd(id) - now).TotalMilliseconds,
                        totalPlayersCount = standings.Count, passedEligibilityThreshold = standings.Count, jackpot = JackpotPerPlayer * standings.Count,
                        duration = (long)contest.Length.TotalMilliseconds, name = contest.Name, gameSubtypeId = contest.Machines,
                        usersInSortedTh = standings.Count, prizeDistributionSize = PrizeShares.Length, tournament = true
                    },
                    userInfoDto = rank > 0 ? entry(rank) : null,
                    highScores = Enumerable.Range(1, Math.Min(highScoresLimit, standings.Count)).Select(entry).ToArray(),
                    nextUsers = rank > 1 ? Enumerable.Range(Math.Max(1, rank - nextUsersLimit), rank - Math.Max(1, rank - nextUsersLimit)).Select(entry).ToArray() : new object[0],
                    prevUsers = rank > 0 ? Enumerable.Range(rank + 1, Math.Max(0, Math.Min(nextUsersLimit, standings.Count - rank))).Select(entry).ToArray() : new object[0],
                    prizesDistribution = PrizeShares.Select((_, i) => new { From = i + 1, To = i + 1, Prize = Prize(i + 1, standings.Count) }).ToArray()
                }
            });
        }

        // A running contest as the player sees it: its time to finish, its players and jackpot, the player's place.
        private object ContestResult(int index, Player player, DateTime now)
        {
            var id = ContestInstance(index, now);
            var standings = Standings(id);
            var rank = standings.FindIndex(s => s.Key == player.UserId) + 1;
            var contest = Contests[index];
            return new
            {
                contestListEntity = new
                {
                    ttf = (long)(ContestEnd(id) - now).TotalMilliseconds,
                    type = contest.Type,
                    totalPlayersCount = standings.Count,
                    subContestId = id,
                    gameSubtypeId = contest.Machines,
                    duration = (long)contest.Length.TotalMilliseconds,
                    jackpot = JackpotPerPlayer * standings.Count,
                    fromLevel = contest.FromLevel,
                    name = contest.Name,
                    passedElTh = 0
                },
                rank,
                prize = Prize(rank, standings.Count),
                value = rank == 0 ? 0 : standings[rank - 1].Value
            };
        }
    }
}
