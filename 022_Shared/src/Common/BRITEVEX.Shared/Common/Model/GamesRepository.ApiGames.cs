/*
 * Implements IGamesRepository over the repository's own game models by wrapping each one in the
 * API GameModel, and applies lists of machine ids to those games as typed machine lists,
 * favorites, badges, labels and promotion states. Many Update methods walk every game and set a
 * flag from whether its id is in the given list, and those for labels and indications treat a null
 * list as empty. Typed lists are stored in _machineIdsByType and read back by GetGameModelsByType,
 * which falls back to room flags for lobby and classic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RemoteResources;
using BRITEVEX.Games.API.Games;
using ApiGameModel = BRITEVEX.Games.API.Model.GameModel;
using ApiMachineModel = BRITEVEX.Games.API.Model.MachineModel;
using ApiMachineType = BRITEVEX.Games.API.Model.MachineType;

namespace BRITEVEX.Shared.Common.Model
{
    public partial class GamesRepository : IGamesRepository
    {
        /// <summary>
        /// Machine ids per machine type, filtered to ids known to _gameModelsLookup and kept in the
        /// order given.
        /// </summary>
        private readonly Dictionary<string, int[]> _machineIdsByType = new Dictionary<string, int[]>();

        private IEnumerable<ApiGameModel> ApiGames
        {
            // Enumerated lazily: each use runs ApiGameModel.From over _gameModels again.
            get { return _gameModels.Select(ApiGameModel.From); }
        }

        ApiGameModel[] IGamesRepository.All
        {
            get { return ApiGames.ToArray(); }
        }

        ApiGameModel IGamesRepository.GetById(int gameId)
        {
            return ApiGameModel.From(GetById(gameId));
        }

        ApiGameModel[] IGamesRepository.FindByUnlockLevel(int level)
        {
            return FindByUnlockLevel(level).Select(ApiGameModel.From).ToArray();
        }

        public ApiGameModel[] GetAllByResourceId(int resourceId)
        {
            return ApiGames.Where(g => g.ResourceId == resourceId).ToArray();
        }

        public void UpdateMachinesByType(ApiMachineModel[] machines, string machineType)
        {
            // Ids unknown to the lookup are dropped before storing, so the indexer use further
            // down finds each id.
            var ids = machines
                .Where(m => _gameModelsLookup.ContainsKey(m.MachineId))
                .Select(m => m.MachineId)
                .ToArray();
            _machineIdsByType[machineType] = ids;

            // The club position is one-based from the list order, so an id at index 0 gets
            // position 1; games not in the list lose the flag but keep their old position.
            if (machineType == ApiMachineType.Slotoclub)
            {
                foreach (var game in ApiGames)
                {
                    var position = Array.IndexOf(ids, game.GameId);
                    game.IsSlotoClub = position >= 0;
                    if (position >= 0)
                    {
                        game.SlotoClubPosition = position + 1;
                    }
                }
            }
            else if (machineType == ApiMachineType.Adventures)
            {
                // Adventure flags are set on every game, and then only the listed games are
                // refreshed below.
                foreach (var game in ApiGames)
                {
                    game.IsAdventureRoom = ids.Contains(game.GameId);
                }
            }
            else if (machineType == ApiMachineType.Favorites)
            {
                // Favorites are applied through UpdateFavoritesIds and return early, so the
                // refresh loop below does not run for them.
                UpdateFavoritesIds(ids);
                return;
            }

            // Refreshes only the games in this type's list, not games that just lost the flag.
            foreach (var game in ids.Select(id => ApiGameModel.From(_gameModelsLookup[id])))
            {
                game.Refresh();
            }
        }

        public void UpdateFavoritesIds(int[] machineIds)
        {
            // Filters the ids again, so this entry point also drops unknown ids when it is called
            // directly.
            var ids = machineIds.Where(id => _gameModelsLookup.ContainsKey(id)).ToArray();
            _machineIdsByType[ApiMachineType.Favorites] = ids;
            foreach (var game in ApiGames)
            {
                // Every game is updated, so games missing from the list are marked as not
                // favorite.
                game.UpdateFavorite(ids.Contains(game.GameId));
            }
        }

        public void UpdateUnlockedGames(int level)
        {
            foreach (var game in ApiGames)
            {
                game.UpdateOnLevelUp(level);
            }
        }

        public bool IsAllMachineIdsAvailable(int[] machineIds)
        {
            return machineIds.All(id => _gameModelsLookup.ContainsKey(id));
        }

        public bool IsDownloaded(ApiGameModel game)
        {
            // Embedded games count as downloaded without any progress check.
            if (game.IsEmbedded)
            {
                return true;
            }

            GameModel olderModel;
            // Prefers the progress state of the repository's own model for this id over that of
            // the passed wrapper, and falls back to the wrapper when the id is unknown.
            if (_gameModelsLookup.TryGetValue(game.GameId, out olderModel))
            {
                return olderModel.ProgressState == ProgressState.Completed;
            }
            return game.ProgressState == ProgressState.Completed;
        }

        public bool CanLaunch(ApiGameModel game)
        {
            return game != null
                && !game.IsEmpty
                && !game.IsLocked
                && game.IsActiveOrDeveloper
                && game.IsSupportedByCode
                && !game.AppUpdateRequired;
        }

        public bool IsDownloaded(GameModel game)
        {
            return IsDownloaded(ApiGameModel.From(game));
        }

        public bool CanLaunch(GameModel game)
        {
            return game != null && CanLaunch(ApiGameModel.From(game));
        }

        public IEnumerable<ApiGameModel> GetGameModelsByType(string type)
        {
            int[] ids;
            // A stored list from UpdateMachinesByType wins and keeps its order; the fallbacks
            // below apply only without one.
            if (_machineIdsByType.TryGetValue(type, out ids))
            {
                return ids.Select(id => ApiGameModel.From(_gameModelsLookup[id])).ToArray();
            }

            IEnumerable<GameModel> games;
            // Without a stored list, lobby and classic filter by room flags and sort by Position,
            // favorites use each game's IsFavorite flag in repository order, and any other type
            // gives an empty array.
            switch (type)
            {
                case ApiMachineType.Lobby:
                    games = _gameModels.Where(g => g.IsDefaultRoom);
                    break;
                case ApiMachineType.Classic:
                    games = _gameModels.Where(g => g.IsClassicRoom);
                    break;
                case ApiMachineType.Favorites:
                    return ApiGames.Where(g => g.IsFavorite).ToArray();
                default:
                    return new ApiGameModel[0];
            }
            return games.OrderBy(g => g.Position).Select(ApiGameModel.From).ToArray();
        }

        // badge names chosen: no file of the sources gives them
        public const string VipPremiumBadge = "vip";
        public const string NewContentBadge = "new";

        public void UpdateBadges(List<Tuple<int, string>> badgesConfig)
        {
            // A null config clears both badge states on every game.
            var badges = badgesConfig ?? new List<Tuple<int, string>>();
            foreach (var game in ApiGames)
            {
                // Badge names match case-insensitively, and a game can carry both badges: entries
                // (12, "vip") and (12, "NEW") set both states for game 12.
                var names = badges.Where(b => b.Item1 == game.GameId).Select(b => b.Item2).ToList();
                game.SetVipPremiumState(names.Any(n => string.Equals(n, VipPremiumBadge, StringComparison.OrdinalIgnoreCase)));
                game.SetNewContentState(names.Any(n => string.Equals(n, NewContentBadge, StringComparison.OrdinalIgnoreCase)));
            }
        }

        public void UpdateSlotoHeroesLabels(List<int> machinesList)
        {
            var ids = machinesList ?? new List<int>();
            foreach (var game in ApiGames)
            {
                var isSlotoHeroes = ids.Contains(game.GameId);
                // ShowSlotoHeroesLabel is called only when the state actually changes.
                if (game.IsSlotoHeroes != isSlotoHeroes)
                {
                    game.ShowSlotoHeroesLabel(isSlotoHeroes);
                }
            }
        }

        public void UpdateSpecialIngredientsGames(long[] machineIds)
        {
            // The ids here are long, so each int game id is widened for the Contains check.
            var ids = machineIds ?? new long[0];
            foreach (var game in ApiGames)
            {
                game.UpdateSpecialIngredientsIndication(ids.Contains(game.GameId));
            }
        }

        public void UpdatePRASGameMania(int[] machineIds)
        {
            var ids = machineIds ?? new int[0];
            foreach (var game in ApiGames)
            {
                game.UpdatePRASGameManiaState(ids.Contains(game.GameId));
            }
        }

        public void UpdateSocialLiftMachine(int[] machineIds)
        {
            var ids = machineIds ?? new int[0];
            foreach (var game in ApiGames)
            {
                game.SetGameSocialLiftState(ids.Contains(game.GameId));
            }
        }

        private readonly List<int> _animatedLobbyIconGameIds = new List<int>();

        public List<int> AnimatedLobbyIconGameIds
        {
            // Returns a copy, so callers cannot change the stored list.
            get { return new List<int>(_animatedLobbyIconGameIds); }
        }

        public void UpdateAnimatedLobbyIconMachine(int[] machineIds)
        {
            var ids = machineIds ?? new int[0];
            _animatedLobbyIconGameIds.Clear();
            // Replaces the whole list and removes duplicates, so [4,4,7] stores 4 and 7 once each.
            _animatedLobbyIconGameIds.AddRange(ids.Distinct());
        }

        public void UpdateTrophiesGames(int[] machineIds)
        {
            var ids = machineIds ?? new int[0];
            foreach (var game in ApiGames)
            {
                game.UpdateTrophiesIndication(ids.Contains(game.GameId));
            }
        }

        public void UpdateRemoteResourceManager()
        {
            foreach (var g in _gameModels)
            {
                // Copies the download state and progress from the progress reporter onto the
                // repository's own models, which IsDownloaded reads.
                var state = _progressReporter.GetState(g.GameId);
                g.ProgressState = state.ProgressState;
                g.Progress = state.Value;
            }
        }

        public void UpdateOnLevelUp(int level)
        {
            UpdateUnlockedGames(level);
        }

        public void UpdateGameManiaStateByPromotionData(global::BRITEVEX.Promotions.Model.GameManiaPromotionData data)
        {
            foreach (var game in ApiGames)
            {
                // Game mania is off for every game when the data or its machine list is null.
                game.SetGameManiaState(data != null && data.machines != null && data.IsAvailableForMachine(game.GameId));
            }
        }

        public void UpdateGameManiaStateByRepository(global::BRITEVEX.Shared.Promotion.GameMania.GameManiaRepository gameMania)
        {
            foreach (var game in ApiGames)
            {
                // A null repository turns game mania off for every game.
                game.SetGameManiaState(gameMania != null && gameMania.IsActive(game.GameId));
            }
        }
    }
}
