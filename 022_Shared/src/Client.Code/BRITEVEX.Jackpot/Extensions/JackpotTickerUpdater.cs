/*
 * Keeps lobby games in step with jackpot data: on each JackpotRepository update it refreshes the
 * affected games and publishes a ticker-updated message on the event bus. It subscribes in the
 * constructor and must be disposed to unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Jackpot.Extensions
{
    public class JackpotTickerUpdater : IDisposable
    {
        public delegate JackpotTickerUpdater Factory(GamesRepository gamesRepository, JackpotRepository jackpotRepository);

        private const string JackpotsTopic = "SM.Jackpots";
        private const string JackpotTickerDataUpdated = "JackpotTickerDataUpdated";

        private readonly GamesRepository _gamesRepository;
        private readonly JackpotRepository _jackpotRepository;
        private readonly IEventBusService _eventBusService;
        private HashSet<int> _tickerGameIds = new HashSet<int>();

        public JackpotTickerUpdater(GamesRepository gamesRepository, JackpotRepository jackpotRepository, IEventBusService eventBusService)
        {
            _gamesRepository = gamesRepository;
            _jackpotRepository = jackpotRepository;
            _eventBusService = eventBusService;
            _jackpotRepository.Updated += OnJackpotsUpdated;
            // Runs once right away if the repository already holds jackpots, since no Updated
            // event would announce those.
            if (_jackpotRepository.All.Count > 0)
            {
                OnJackpotsUpdated();
            }
        }

        public void Dispose()
        {
            _jackpotRepository.Updated -= OnJackpotsUpdated;
        }

        private void OnJackpotsUpdated()
        {
            var gameIds = new HashSet<int>(_jackpotRepository.All.Select(j => j.GameId));
            // The changed set ends up as the new ids plus the removed ones: old {1,2} and new
            // {2,3} give the symmetric difference {1,3}, and the union with new gives {1,2,3}, so
            // games that lost their jackpot are refreshed too.
            var changed = new HashSet<int>(gameIds);
            changed.SymmetricExceptWith(_tickerGameIds);
            changed.UnionWith(gameIds);
            _tickerGameIds = gameIds;

            if (_gamesRepository != null)
            {
                foreach (var gameId in changed)
                {
                    var game = _gamesRepository.GetById(gameId);
                    if (game != null)
                    {
                        game.Refresh();
                    }
                }
            }

            // Published even when the games repository is null.
            _eventBusService.Publish<object>(JackpotsTopic, JackpotTickerDataUpdated, null);
        }
    }
}
