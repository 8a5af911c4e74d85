/*
 * Builds one GameModel per incoming game DTO and keeps the models in an array, in input order, and
 * in a dictionary keyed by GameId. Download progress from a ProgressReporter is mirrored into
 * those models. The constructor subscribes to the reporter's two events and seeds each model from
 * the reporter's current state. Dispose must be called to unsubscribe, or the reporter keeps
 * holding and updating this repository. Lookups, level filtering and the classic-room lock pass
 * all share the same model instances, so a change made through one is seen by the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RemoteResources;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Loyalty;

namespace BRITEVEX.Shared.Common.Model
{
    public partial class GamesRepository : IDisposable
    {
        private readonly ProgressReporter<int> _progressReporter;
        private readonly GameModel[] _gameModels;
        private readonly Dictionary<int, GameModel> _gameModelsLookup;
        public delegate GamesRepository Factory(GameInfoDto[] games, GameFeatures gameFeatures, GetUserInfoResponse userInfo, LoginMode loginMode);

        public GamesRepository(GameIconViewModelBuilder builder, GameInfoDto[] games, ProgressReporter<int> progressReporter, GameFeatures gameFeatures, GetUserInfoResponse userInfo, LoginMode loginMode)
        {
            _progressReporter = progressReporter;
            _gameModels = games.Select(g => builder.BuildModel(g, gameFeatures, userInfo, loginMode)).ToArray();
            // ToDictionary throws if two games share a GameId, so duplicate ids make construction
            // fail before any event is subscribed.
            _gameModelsLookup = _gameModels.ToDictionary(g => g.GameId);

            _progressReporter.ProgressChanged += OnProgressReporterProgressChanged;
            _progressReporter.ProgressStateChanged += OnProgressReporterProgressStateChanged;
            // Each model starts from whatever state the reporter already holds for its id, so
            // games that started downloading earlier show their current progress.
            foreach (var g in _gameModels)
            {
                var state = _progressReporter.GetState(g.GameId);
                g.ProgressState = state.ProgressState;
                g.Progress = state.Value;
            }
        }

        public void Dispose()
        {
            _progressReporter.ProgressChanged -= OnProgressReporterProgressChanged;
            _progressReporter.ProgressStateChanged -= OnProgressReporterProgressStateChanged;
        }

        public void UpdateUnlockByTier(LoyaltyStatus status)
        {
            foreach (var g in _gameModels)
            {
                g.UpdateUnlockByTier(status);
            }
        }

        private void OnProgressReporterProgressStateChanged(int[] ids, ProgressState progressState)
        {
            foreach (var id in ids)
            {
                GameModel gameModel;
                // Ids that belong to no game in this repository are ignored.
                if (_gameModelsLookup.TryGetValue(id, out gameModel))
                {
                    // On completion the final value is read from the reporter before the state is
                    // switched, so a model never reports Completed with a stale progress value.
                    if (progressState == ProgressState.Completed)
                    {
                        gameModel.Progress = _progressReporter.GetState(id).Value;
                    }
                    gameModel.ProgressState = progressState;
                }
            }
        }

        private void OnProgressReporterProgressChanged(int id, float progress)
        {
            GameModel gameModel;
            if (_gameModelsLookup.TryGetValue(id, out gameModel))
            {
                gameModel.Progress = progress;
            }
        }

        public GameModel[] All
        {
            get { return _gameModels; }
        }

        /// <summary>
        /// Returns null when no game has this id, the same as GetById.
        /// </summary>
        public GameModel this[int gameId]
        {
            get
            {
                GameModel gameModel;
                _gameModelsLookup.TryGetValue(gameId, out gameModel);
                return gameModel;
            }
        }

        public GameModel GetById(int gameId)
        {
            GameModel gameModel;
            _gameModelsLookup.TryGetValue(gameId, out gameModel);
            return gameModel;
        }

        /// <summary>
        /// Only calls UpdateFavorite on the given model and leaves this repository's arrays and
        /// lookup untouched; DeleteFavoriteGame does the same with false.
        /// </summary>
        public void AddFavoriteGame(BRITEVEX.Games.API.Model.GameModel game)
        {
            game.UpdateFavorite(true);
        }

        public void DeleteFavoriteGame(BRITEVEX.Games.API.Model.GameModel game)
        {
            game.UpdateFavorite(false);
        }

        public int GetSize(int gameId)
        {
            var game = this[gameId];
            // Unknown ids give a size of 0 instead of failing.
            return game != null ? game.WrongFileSize : 0;
        }

        /// <summary>
        /// Returns the regular games that open at exactly this level, excluding featured,
        /// coming-soon, maintenance, Facebook-unlock and classic-room games, sorted by Position.
        /// </summary>
        public GameModel[] FindByUnlockLevel(int level)
        {
           return _gameModels.
                Where(g => g.CanBeOpenedByLevel
                    && g.UnlockedAsRegularFromLevel == level
                    && !g.IsFeatured
                    && !g.IsComingSoon
                    && !g.IsMaintenance
                    && !g.IsFacebookUnlock
                    && !g.IsClassicRoom)
                .OrderBy(g => g.Position)
                .ToArray();
        }

        /// <summary>
        /// Sets lock state for classic-room games by their rank in Position order and writes their
        /// count into the given settings object. For example, with 8 classic games, UnlockedGames
        /// 3, GamesUnlockedEachTime 2 and AllGamesUnlockLevel 50, level 10 gives ranks 0 to 2
        /// Unlocked, ranks 3 and 4 Tomorrow, and ranks 5 to 7 FromLevel. Any level of 50 or higher
        /// unlocks all 8.
        /// </summary>
        public void UpdateSlotoClassics(int level, ClassicRoomSettings classicRoomSettings)
        {
            var classicRoomGamesSortedByPosition = _gameModels
                .Where(g => g.IsClassicRoom)
                .OrderBy(g => g.Position)
                .ToArray();

            classicRoomSettings.GamesAmount = classicRoomGamesSortedByPosition.Count();
            for (int i = 0; i < classicRoomGamesSortedByPosition.Length; i++)
            {
                if (level < classicRoomSettings.AllGamesUnlockLevel)
                {
                    if (i < classicRoomSettings.UnlockedGames)
                    {
                        classicRoomGamesSortedByPosition[i].IsLocked = false;
                        classicRoomGamesSortedByPosition[i].SlotoClassicState = SlotoClassicState.Unlocked;
                    }
                    else if (i < classicRoomSettings.UnlockedGames + classicRoomSettings.GamesUnlockedEachTime)
                    {
                        classicRoomGamesSortedByPosition[i].IsLocked = true;
                        classicRoomGamesSortedByPosition[i].SlotoClassicState = SlotoClassicState.Tomorrow;
                    }
                    else
                    {
                        classicRoomGamesSortedByPosition[i].IsLocked = true;
                        classicRoomGamesSortedByPosition[i].SlotoClassicState = SlotoClassicState.FromLevel;
                    }
                }
                else
                {
                    classicRoomGamesSortedByPosition[i].IsLocked = false;
                    classicRoomGamesSortedByPosition[i].SlotoClassicState = SlotoClassicState.Unlocked; 
                }
            }
        }
    }
}
