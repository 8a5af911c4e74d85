/*
 * Refreshes the session's feature set by asking the lobby API about a fixed list of updatable
 * features and merging the answer into the currently active features. A graph node first loads the
 * feature DTOs, which is skipped when a room was set through WithRoom, and then turns them into a
 * GameFeatures result. Only features in the supported set are added or removed; all others keep
 * their current state. Changes are sent to analytics. A missing answer or any failure while
 * merging falls back to the session's current features.
 */
using BRITEVEX.Analytics.EventStreaming.Events;

using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Core.Utils;
using SYDENOR.Common.Utils.TasksGraph;

using BRITEVEX.Analytics;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using ArenaRoom = BRITEVEX.Contracts.Arena.ArenaRoom;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;

using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
    /// <summary>
    /// Компонент запроса обновленых фич
    /// </summary>
    public class GetUpdatedFeaturesExtender : IGraphBuilderExtender
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(typeof(GetUpdatedFeaturesExtender));

        /// <summary>
        /// Both the API request and the merge are limited to this set, so features outside it are
        /// never added or removed here.
        /// </summary>
        private static readonly HashSet<GameFeature> SupportedUpdateFeatures = new HashSet<GameFeature>
        {
            GameFeature.DailyBonus,
            GameFeature.WheelOfFreegas,
            GameFeature.PiggyBank,
            GameFeature.FirstSaleADS,
            GameFeature.ShowOffer,
            GameFeature.MegaBonus,
            GameFeature.MissionsChallenges,
            GameFeature.HighRoller,
            GameFeature.SagaBonus,
            GameFeature.Adventure,
            GameFeature.Mystery_Places,
            GameFeature.PopPromo,
            GameFeature.Blast,
            GameFeature.NewServerCBBS,
            GameFeature.FriendsTribesheMissions,
            GameFeature.TrsEvent,
            GameFeature.FloatingFeatureBuilding
        };
        
        private readonly ILobbyApi _lobbyApi;
        private readonly GameSession _gameSession;
        private readonly RenvatraAnalytics _analytics;
        private readonly ExecutionStrategies _executionStrategies;

        /// <summary>
        /// Set through WithRoom before the graph runs; when it is non-null the API call is skipped.
        /// </summary>
        private ArenaRoom _arenaRoom;

        public GetUpdatedFeaturesExtender(
            ILobbyApi lobbyApi,
            GameSession gameSession,
            RenvatraAnalytics analytics,
            ExecutionStrategies executionStrategies)
        {
            _lobbyApi = lobbyApi;
            _gameSession = gameSession;
            _analytics = analytics;
            _executionStrategies = executionStrategies;
        }

        public void Register(TasksGraphBuilder graphBuilder)
        {
            // The loading step's DTO array is passed to the result step, whose GameFeatures value
            // other nodes can depend on.
            graphBuilder
                .Node("Get Updated Features")
                .With<FeatureDto[]>("Load Features if required", GetFeaturesTask)
                .Result(features => GetUpdatedFeatures(features));
        }

        public GetUpdatedFeaturesExtender WithRoom(ArenaRoom arenaRoom)
        {
            _arenaRoom = arenaRoom;
            return this;
        }

        private async Task<FeatureDto[]> GetFeaturesTask()
        {
            // With a room set, null is returned, which GetUpdatedFeatures treats as no update and
            // answers with the session's features unchanged.
            if (_arenaRoom != default(ArenaRoom))
            {
                Log.Debug(LogCategory.Application | LogCategory.Feature | LogCategory.Api, "Skipping get list of features");
                return null;
            }

            Log.Debug(LogCategory.Application | LogCategory.Feature | LogCategory.Api, "Get list of features");

            // The call is retried on exceptions up to ClientApiHttpMaximumRetries times, logging a
            // warning for each failure and with no cancellation.
            return await SYDENOR.Common.Utils.Exec
                .AsyncBlock(() => _lobbyApi.GetFeatures(SupportedUpdateFeatures))
                .With((func) => _executionStrategies.RetryOnException(
                    func,
                    e => Log.Warn(LogCategory.Application | LogCategory.Feature | LogCategory.Api, "Failed to get list of features", e),
                    null,
                    CancellationToken.None,
                    CommonHttpSettings.ClientApiHttpMaximumRetries))
                .Build();
        }

        private GameFeatures GetUpdatedFeatures(FeatureDto[] featureDtos)
        {
            if (featureDtos != null)
            {
                // Any exception while merging is swallowed, and control falls through to return
                // the session's current features.
                try
                {
                    HashSet<GameFeature> loadedFeatures = new HashSet<GameFeature>(_gameSession.Features.GetActiveFeatures());
                    HashSet<GameFeature> availableFeatures = new HashSet<GameFeature>(featureDtos.Select(f => (GameFeature)f.featureId));

                    // Example: active {DailyBonus, Blast, X}, where X is unsupported, and server
                    // {DailyBonus, PiggyBank}. Then add = {PiggyBank} and remove = {Blast}. X
                    // stays although the server omitted it, and the result is {DailyBonus,
                    // PiggyBank, X}.
                    GameFeature[] features2Add = availableFeatures.Except(loadedFeatures).Intersect(SupportedUpdateFeatures).ToArray();
                    GameFeature[] features2Remove = loadedFeatures.Except(availableFeatures).Intersect(SupportedUpdateFeatures).ToArray();

                    loadedFeatures.UnionWith(features2Add);
                    loadedFeatures.ExceptWith(features2Remove);

                    LogUpdatedFeatures(features2Add, features2Remove);

                    return new GameFeatures(loadedFeatures);
                }
                catch
                {
                    /* ignore */
                }
            }

            return _gameSession.Features;
        }

        private void LogUpdatedFeatures(GameFeature[] features2Add, GameFeature[] features2Remove)
        {
            // The analytics event is sent only when something changed; added and removed ids are
            // joined as integers, e.g. "5,9".
            if (features2Add.Length > 0 || features2Remove.Length > 0)
            {
                string featuresAdded = string.Join(",", features2Add.Select(f => (int)f));
                string featuresRemoved = string.Join(",", features2Remove.Select(f => (int)f));
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(ES.GetAvailableFeaturesBackToLobbyEvent(featuresAdded, featuresRemoved))
                              .ApplyFunnel("loading")
                              .Build());
            }
        }
    }
}
