/*
 * Turns contest results into TournamentModel lists and history items into
 * TournamentWinHistoryModel lists, resolving each game id through the game session's catalog and
 * wrapping found games in icon view models. Contest entries whose games are all missing or
 * unplayable are dropped, and the rest are sorted by Ttf, then by Duration.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Arena.Arena.Tournamania
{
    internal class TournamentModelBuilder
    {
        public TournamentModelBuilder(
            GameSession gameSession, GameIconViewModelBuilder gameIconViewModelBuilder)
        {
            _gameSession = gameSession;
            _gameIconViewModelBuilder = gameIconViewModelBuilder;
        }

        /// <summary>
        /// list.Count is only an upper bound for capacity, since null entries are filtered out
        /// before sorting. Example: Ttf 30, 10, 10 with Duration 5, 9, 2 comes out as (10,2),
        /// (10,9), (30,5).
        /// </summary>
        public List<TournamentModel> Build(IReadOnlyList<ContestResult> list)
        {
            var items = new List<TournamentModel>(list.Count);
            items.AddRange(
                list
                    .Select(Build)
                    .Where(item => item != null)
                    .OrderBy(t => t.Ttf)
                    .ThenBy(t => t.Duration));
            return items;
        }

        public List<TournamentWinHistoryModel> Build(List<HistoryItem> list)
        {
            var items = new List<TournamentWinHistoryModel>(list.Count);
            items.AddRange(list.Select(Build));
            return items;
        }

        /// <summary>
        /// Keeps only one icon: the resolvable game with the lowest unlock level, or null when no
        /// id resolves. Unlike the contest path, coming-soon, unavailable and maintenance games are
        /// not skipped here.
        /// </summary>
        private TournamentWinHistoryModel Build(HistoryItem item)
        {
            return new TournamentWinHistoryModel
            {
                TotalPlayers = item.totalPlayersCount,
                Name = item.contestName,
                Rank = item.rank,
                Prize = item.amount,
                Date = item.contestEndTs.ToDateTime(),
                GameIconView = item.gameSubType
                    .Select(gameId => _gameSession.Games.GetById(gameId))
                    .Where(game => game != null)
                    .Select(game => _gameIconViewModelBuilder.Build(game))
                    .Where(g => g != null)
                    .OrderBy(g => g.GameModel.UnlockedFromLevel)
                    .FirstOrDefault()
            };
        }

        /// <summary>
        /// Returns null when no listed game is playable, so callers must skip nulls, as Build(list)
        /// does.
        /// </summary>
        private TournamentModel Build(ContestResult dto)
        {
            var item = new TournamentModel
            {
                Place = dto.rank,
                Name = dto.contestListEntity.name,
                Prize = (long)dto.contestListEntity.jackpot,
                Players = dto.contestListEntity.passedElTh,
                PlayersTotal = dto.contestListEntity.totalPlayersCount,
                Duration = dto.contestListEntity.duration,
                Ttf = dto.contestListEntity.ttf
            };

            // Games are kept only if found, not coming soon, available and not in maintenance,
            // then ordered with the lowest unlock level first.
            item.Machines = dto.contestListEntity.gameSubtypeId
                .Select(gameId => _gameSession.Games.GetById(gameId))
                .Where(g => (g != null) && !g.IsComingSoon && g.IsAvailable && !g.IsMaintenance)
                .OrderBy(g => g.UnlockedFromLevel)
                .Select(g => _gameIconViewModelBuilder.Build(g))
                .ToList();

            if (item.Machines.Count > 0)
            {
                return item;
            }

            return null;
        }

        private readonly GameSession _gameSession;
        private readonly GameIconViewModelBuilder _gameIconViewModelBuilder;
    }
}
