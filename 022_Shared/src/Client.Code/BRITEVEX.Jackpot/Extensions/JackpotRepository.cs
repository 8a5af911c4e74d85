/*
 * Holds the current jackpot models keyed by game id and raises Updated on each replacement; a
 * JackpotsFeature created in the constructor gates updates, and disabling it clears the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Jackpot.Extensions
{
    public class JackpotRepository
    {
        public delegate JackpotRepository Factory(GamesRepository gamesRepository);

        private readonly GamesRepository _gamesRepository;
        /// <summary>
        /// Replaced by a new dictionary on each change rather than edited in place.
        /// </summary>
        private Dictionary<int, JackpotMinigameModel> _byGameId = new Dictionary<int, JackpotMinigameModel>();

        public event Action Updated;

        public JackpotRepository(GamesRepository gamesRepository)
        {
            _gamesRepository = gamesRepository;
            Feature = new JackpotsFeature();
            Feature.Disabled += OnFeatureDisabled;
        }

        public JackpotsFeature Feature { get; private set; }

        public GamesRepository Games
        {
            get { return _gamesRepository; }
        }

        public IReadOnlyCollection<JackpotMinigameModel> All
        {
            // Returns a new array on each read, so callers cannot alter the stored values.
            get { return _byGameId.Values.ToArray(); }
        }

        public void Update(IEnumerable<JackpotMinigameModel> jackpots)
        {
            // Once the feature is disabled, updates are ignored and Updated is not raised.
            if (!Feature.IsEnabled)
            {
                return;
            }

            var byGameId = new Dictionary<int, JackpotMinigameModel>();
            foreach (var jackpot in jackpots ?? Enumerable.Empty<JackpotMinigameModel>())
            {
                // Indexer assignment keeps the last model for a repeated GameId instead of
                // throwing.
                byGameId[jackpot.GameId] = jackpot;
            }

            _byGameId = byGameId;
            Updated?.Invoke();
        }

        private void OnFeatureDisabled()
        {
            // Disabling empties the data and raises Updated, so listeners see no jackpots.
            _byGameId = new Dictionary<int, JackpotMinigameModel>();
            Updated?.Invoke();
        }
    }
}
