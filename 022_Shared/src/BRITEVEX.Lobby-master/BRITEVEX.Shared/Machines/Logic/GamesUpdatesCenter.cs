/*
 * Keeps the session's games in step with level-ups and game-mania state. The constructor hooks the
 * session's games and promotions events. Each GamesUpdated replaces the event-bus level-up
 * subscription and re-attaches to the game-mania repository, after which level-ups and game-mania
 * changes update the games. The ChallengeGameMachines segment feature picks the game-mania source:
 * the repository when it is enabled, the GameMania promotion data otherwise. Dispose detaches all
 * of these.
 */
using System;
using EventBus;
using Evtero.Ext;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Promotions.Repository;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Promotion.GameMania;

namespace BRITEVEX.Shared.Machines.Logic
{
    using PromotionsRepository = BRITEVEX.Shared.Common.Model.PromotionsRepository;

    public class GamesUpdatesCenter : IDisposable
    {
        private readonly GameSession _gameSession;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly IFeatureProvider _featureProvider;
        /// <summary>
        /// Null until the first GamesUpdated, then disposed and replaced on each later one.
        /// </summary>
        private IDisposable _levelUpSubscription;

        public GamesUpdatesCenter(GameSession gameSession, IEventBusSubscriber eventBusSubscriber, IFeatureProvider featureProvider)
        {
            _gameSession = gameSession;
            _eventBusSubscriber = eventBusSubscriber;
            _featureProvider = featureProvider;
            _gameSession.GamesUpdated += OnGamesInitialized;
            _gameSession.PromotionsUpdated += OnPromotionsUpdated;
        }

        public void Dispose()
        {
            _gameSession.GamesUpdated -= OnGamesInitialized;
            _gameSession.PromotionsUpdated -= OnPromotionsUpdated;
            // Removing a handler that was never attached has no effect, so this also works before
            // any GamesUpdated.
            _gameSession.GameMania.GameManiaUpdated -= OnGameManiaUpdated;

            _levelUpSubscription.DisposeIfNotNull();
        }

        public void OnGamesInitialized(IGamesRepository repository)
        {
            // Disposing the old subscription first stops repeated GamesUpdated events from leaving
            // several level-up handlers active.
            _levelUpSubscription.DisposeIfNotNull();
            _levelUpSubscription = _eventBusSubscriber.Subscribe<int>("SM.Machines:LevelUp", "LevelUpFinished", OnLevelUp, null);
            SetupGameMania();
        }

        private void SetupGameMania()
        {
            // Applies the current state at once, so games reflect game mania without waiting for
            // its next change.
            OnGameManiaUpdated(_gameSession.GameMania);
            // Removing before adding keeps exactly one handler attached, however many times games
            // are updated.
            _gameSession.GameMania.GameManiaUpdated -= OnGameManiaUpdated;
            _gameSession.GameMania.GameManiaUpdated += OnGameManiaUpdated;
        }

        private void OnLevelUp(int level)
        {
            _gameSession.Games.UpdateOnLevelUp(level);
        }

        private void OnPromotionsUpdated(PromotionsRepository promotionsRepository)
        {
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.ChallengeGameMachines))
            {
                if (promotionsRepository.IsEnabled(GamePromotion.GameMania, true))
                {
                    var data = promotionsRepository.Get(GamePromotion.GameMania).GetData<GameManiaPromotionData>();
                    // Skips promotion data that did not deserialize or has no machines list.
                    if (data?.machines != null)
                    {
                        _gameSession.Games.UpdateGameManiaStateByPromotionData(data);
                    }
                }
            }
        }

        private void OnGameManiaUpdated(GameManiaRepository gameMania)
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.ChallengeGameMachines))
            {
                _gameSession.Games.UpdateGameManiaStateByRepository(gameMania);
            }
        }
    }
}
