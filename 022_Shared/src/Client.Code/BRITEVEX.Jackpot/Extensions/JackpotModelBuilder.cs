/*
 * Turns mini game responses into lobby jackpot models, keeping one entry per machine.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Jackpot.API.Dto;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Jackpot.Extensions
{
    public class JackpotModelBuilder
    {
        public delegate JackpotModelBuilder Factory(GamesRepository gamesRepository);

        private readonly GamesRepository _gamesRepository;

        public JackpotModelBuilder(GamesRepository gamesRepository)
        {
            _gamesRepository = gamesRepository;
        }

        public IReadOnlyCollection<JackpotMinigameModel> Build(IEnumerable<JackpotGetMinigameResponse> minigames)
        {
            // A null input gives an empty array, not null.
            if (minigames == null)
            {
                return new JackpotMinigameModel[0];
            }

            // Null, expired and not-in-lobby entries are dropped, and for each machine only the
            // entry with the highest mini_game_id is kept: ids 3 and 5 for machine 7 leave only 5.
            // Name and Version stay null when mini_game is missing.
            return minigames
                .Where(m => m != null && !m.expired && IsInLobby(m.machine_id))
                .GroupBy(m => m.machine_id)
                .Select(g => g.OrderByDescending(m => m.mini_game_id).First())
                .Select(m => new JackpotMinigameModel
                {
                    GameId = m.machine_id,
                    MinigameId = m.mini_game_id,
                    Name = m.mini_game == null ? null : m.mini_game.mini_game_name,
                    Version = m.mini_game == null ? null : m.mini_game.version,
                    TotalBet = m.total_bet
                })
                .ToArray();
        }

        /// <summary>
        /// With no repository, every game counts as in the lobby; otherwise the game id must
        /// resolve to a game.
        /// </summary>
        private bool IsInLobby(int gameId)
        {
            return _gamesRepository == null || _gamesRepository.GetById(gameId) != null;
        }
    }
}
